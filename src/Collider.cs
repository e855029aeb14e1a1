/*
 * Turns its object's 2D trigger enter and exit callbacks into COLLIDE_ENTER and COLLIDE_OUT
 * actions, passing this object and the other collider's object.
 */
using UnityEngine;

public class Collider : MonoBehaviour {
    private Controller controller;

	void Start() {
        controller = new Controller();
	}

	void OnTriggerEnter2D(UnityEngine.Collider2D col) {
        controller.SendAction(Event.COLLIDE_ENTER, new object[] { gameObject, col.gameObject });
	}

	void OnTriggerExit2D(UnityEngine.Collider2D col) {
        controller.SendAction(Event.COLLIDE_OUT, new object[] { gameObject, col.gameObject });
	}
}
