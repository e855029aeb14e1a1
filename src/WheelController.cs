/*
 * Animates a wheel spin by stepping its Wheel model about every 0.01 seconds through four phases,
 * then reports the landed segment. SetModel must run before Setup, because Setup already calls
 * RotateWheel on the model. The roll and close clicks go out as actions. ROLL starts DoRoll,
 * CAN_START and CAN_CLOSE re-show the buttons, and collision events swing the pointer.
 */
using UnityEngine;
using DG.Tweening;

public class WheelController : Controller {

	GameObject btnRoll;
	GameObject wheel;
	GameObject btnClose;
	Wheel model;
	GameObject tap;
	public GameObject snd;

	bool isEnd;

	public override void Setup()
	{
		isEnd = false;
		btnRoll = FindInView ("btnCont");
		Utils.SetVisibility (btnRoll, true);
		SendClick (btnRoll, Wheel.BTN_ROLL_CLICKED);

		btnClose = FindInView ("btnClose");
		SendClick (btnClose,Wheel.BTN_CLOSE_CLICKED);
		Utils.SetVisibility (btnClose, true);

		wheel = FindInView ("wheel");
		tap = FindInView ("tap");
		tap.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, -25));

		RegisterAction (Wheel.CLOSE, DISPOSE);
		RegisterAction (Wheel.UPDATE_UI, "UpdateUI");
		RegisterAction (Wheel.ROLL, "DoRoll");
		RegisterAction (Wheel.CAN_CLOSE, "CanClose");
		RegisterAction (Wheel.CAN_START, "CanStart");
		RegisterAction (Event.COLLIDE_ENTER, "OnCollideEnter");
		RegisterAction (Event.COLLIDE_OUT, "OnCollideOut");

		RotateWheel ();

		base.Setup ();
	}

	/// <summary>
	/// Resets the live spin state to phase 1 at rest so a reused model starts a fresh spin; offset
	/// and rnd are left as they are.
	/// </summary>
	public void SetModel(Wheel _model){
		model = _model;
		model.crrStep = 1;
		model.speed = 0;
		model.acc = 0;
		model.crrtTime = 0;
		model.rotation = 0;
	}

	public void UpdateUI(string title, string btnRoll, string subTtle, int gems){
		Utils.SetText (FindInView ("title"), title, true);
		Utils.SetText (GetViewContent(), subTtle);
		Utils.SetText (this.btnRoll, btnRoll);
		Utils.SetText (FindInView ("gems"), gems, true);
	}

	public void DoRoll(){
		Utils.SetVisibility (btnClose, false);
		Utils.SetVisibility (btnRoll, false);
		// rnd is keepVelocityFor times a random factor with two decimals between rndMin and
		// rndMax. For example, keepVelocityFor 2 and a draw of 150 give rnd 3.
		model.rnd = model.keepVelocityFor * Utils.Random (model.rndMin*100, model.rndMax*100)/100f;
		DoRollOnce ();
	}



	/// <summary>
	/// While the spin is running, each peg contact plays the sound and tilts the pointer to 30
	/// degrees. Leaving the peg returns it to -25, the rest angle set in Setup.
	/// </summary>
	public void OnCollideEnter(GameObject tap, GameObject col){
		if (!isEnd) {
			Utils.PlaySound (snd);
			tap.transform.DORotate (new Vector3 (0, 0, 30), 1);
		}
	}

	public void OnCollideOut(GameObject tap, GameObject col){
		if (!isEnd) {
			tap.transform.DORotate (new Vector3 (0, 0, -25), 1);
		}

	}

	/// <summary>
	/// Each tick adds 0.01 to the phase timer, updates acc for the phase, adds acc to speed and
	/// adds speed to rotation. Phase 1 grows acc by iAcc for iTime. Phase 2 has acc 0, so speed
	/// holds for keepVelocityFor plus rnd. Phase 3 lowers acc by fAcc times iAcc for fTime times
	/// iTime. Phase 4 lowers it by stopAcc until speed reaches 0 or less.
	/// </summary>
	public void DoRollOnce(){
		model.crrtTime += 0.01f;
		if (model.crrStep == 1) {
			model.acc += model.iAcc;
			if (model.crrtTime >= model.iTime) {
				model.crrStep = 2;
				model.crrtTime = 0;
				model.acc = 0;
			}
		}

		if (model.crrStep == 2 && model.crrtTime >= model.keepVelocityFor + model.rnd) {
			model.crrStep = 3;
			model.crrtTime = 0;
		}

		if (model.crrStep == 3) {

			model.acc -= model.fAcc * model.iAcc;
			if (model.crrtTime >= model.fTime * model.iTime) {
				model.crrStep = 4;
				model.crrtTime = 0;
				model.acc = 0;
			}
		}

		if (model.crrStep == 4) {
			model.acc -= model.stopAcc;
		}
		model.speed += model.acc;
		model.rotation += model.speed;
		RotateWheel ();

		// When speed stops, isEnd blocks further pointer swings and the pointer returns to rest.
		// END with the current segment follows one second later, and no further tick is scheduled.
		if (model.speed <= 0) {
			tap.transform.DORotate (new Vector3 (0, 0, -25), 1);
			isEnd = true;
			DelayCall ("_WeelEnd", 1);

			return;
		}

		DelayCall ("DoRollOnce", 0.01f);
	}

	public void _WeelEnd(){
		SendAction (Wheel.END, Utils.Make1Object (model.GetCurrentSegment ()));
	}

	/// <summary>
	/// Rotation is negated into the z angle, so a growing rotation turns the wheel clockwise on
	/// screen.
	/// </summary>
	public void RotateWheel(){
		var a = wheel.transform.eulerAngles;
		a.z = -model.GetRotation ();
		wheel.transform.eulerAngles = a;
	}

	public void CanClose(){
		Utils.SetVisibility (btnClose, true);
	}

	public void CanStart(){
		Utils.SetVisibility (btnRoll, true);
	}

}
