/*
 * Holds a prize wheel's tuning values, its live spin state and its message names. The tuning
 * fields set the four spin phases. WheelController advances acc, speed, crrtTime, crrStep and
 * rotation on each tick, and rotation plus offset map to a segment.
 */
using System;
using UnityEngine;

[Serializable]
public class Wheel : Model {

	public int numSegments;
	public float iAcc;
	public float iTime;
	public float keepVelocityFor;
	public int rndMin;
	public int rndMax;
	public float fAcc;
	public float fTime;
	public float stopAcc;

	public float acc;
	public float speed;
	public float crrtTime;
	public int crrStep;

	public float rotation = 0;


	/// <summary>
	/// offset shifts which segment counts as current without changing the drawn rotation. rnd is
	/// the extra constant-speed time drawn on each roll.
	/// </summary>
	public float offset = 0;
	public float rnd = 0;

	public Wheel () {
	}

	public float GetRotation (){
		return rotation;
	}

	/// <summary>
	/// With 8 segments, each is 45 degrees, and rotation 100 with offset 0 gives segment 2.
	/// </summary>
	public int GetCurrentSegment(){
		// A negative rotation plus offset keeps a negative remainder under %, which yields a
		// negative segment.
		float a = 360f / numSegments;
		float r = (GetRotation () + offset)%360 / a;
		return Mathf.FloorToInt (r);

	}

	public static string BTN_CLOSE_CLICKED = "Wheel.BTN_CLOSE_CLICKED";
	public static string CLOSE = "Wheel.CLOSE";

	public static string BTN_ROLL_CLICKED = "Wheel.BTN_ROLL_CLICKED";
	public static string UPDATE_UI = "Wheel.UPDATE_UI";
	public static string ROLL = "Wheel.ROLL";
	public static string END = "Wheel.END";

	public static string CAN_CLOSE = "Wheel.CAN_CLOSE";
	public static string CAN_START = "Wheel.CAN_START";



}
