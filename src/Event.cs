/*
 * Event model naming a target controller and method, plus the string keys for click and collision
 * actions.
 */
using UnityEngine;

public class Event : Model {
	public string id;
	public Controller cls;
	public string func;
	
	public static string CLICK = "Event.CLICK";
	/// <summary>
	/// Global switch read by Utils.DoClick and DoToggle; while it is false, their handlers do
	/// nothing.
	/// </summary>
	public static bool CLICK_ENABLED = true;
	public static string COLLIDE_ENTER = "Event.COLLIDE_ENTER";
	public static string COLLIDE_OUT = "Event.COLLIDE_OUT";

}
