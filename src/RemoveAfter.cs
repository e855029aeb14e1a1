/*
 * Destroys its GameObject delay seconds after Start, through Main's coroutine.
 */
using UnityEngine;

public class RemoveAfter : MonoBehaviour {

	public float delay;

	void Start () {
		Utils.RemoveAfter (gameObject, delay);
	}
	
}
