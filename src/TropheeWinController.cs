/*
 * Runs a trophy-win screen. Setup wires the continue, double and remove-ads buttons and the top
 * bar's settings and tasks buttons, then destroys all AdMob ads. UpdateUI must run before
 * UpdateData, because it stores the four text templates that UpdateData fills; otherwise Replace
 * is called on null. Continuing shows the bottom ad unless ads were removed, sends CONTINUE and
 * closes.
 */
using UnityEngine;


public class TropheeWinController : Controller {

	GameObject btnCont;

	string tx1;
	string tx2;
	string tx3;
	string tx4;

	public override void Setup()
	{
		btnCont = FindInView ("btnContinue");
		DoClick (btnCont, "OnClose");
		DoClick (FindInView ("btnDouble"), "DoDouble");
		DoClick (FindInView ("btnRemoveAds"), "RemoveAds");
		Utils.SetVisibility (FindInView ("btnRemoveAds"), !App.Instance.myProfile.removeAds);

		GameObject top = FindInView ("top");
		SendClick (Utils.Find ("btnSettings", top), TropheeWin.BTN_SETTINGS_CLICKED);
		SendClick (Utils.Find ("btnAchievements", top), TropheeWin.BTN_TASKS);



		RegisterAction (TropheeWin.UPDATE_UI, "UpdateUI");
		RegisterAction (TropheeWin.UPDATE_DATA, "UpdateData");
		RegisterAction (IAP.BOUGHT, "ItemBought");

		AdMob.DestroyAll ();

		base.Setup ();
	}
		

	/// <summary>
	/// The bottom ad destroyed in Setup is brought back here only for profiles without removeAds.
	/// </summary>
	public void OnClose(){
		if (!App.Instance.myProfile.removeAds) {
			AdMob.ShowBottom ();
		}
		SendAction (TropheeWin.CONTINUE);
		Dispose ();
	}

	public void RemoveAds(){
		SendAction (TropheeWin.REMOVE_ADS);
	}

	public void DoDouble(){
		SendAction (TropheeWin.DOUBLE_CLICKED);
	}

	/// <summary>
	/// Stores the four templates without showing them; their %w and %d placeholders are substituted
	/// later in UpdateData.
	/// </summary>
	public void UpdateUI(string title, string btnCont, string _tx1, string _tx2, string _tx3, string _tx4){
		Utils.SetText (this.btnCont,btnCont);
		Utils.SetText (GetViewContent(), title);
		tx1 = _tx1;
		tx2 = _tx2;
		tx3 = _tx3;
		tx4 = _tx4;
	}

	public void UpdateData(Profile myProfile, Task[] _tasks, string price){
		// Double is hidden once the profile already has it, and the price goes on the button text.
		Utils.SetVisibility (FindInView ("btnDouble"), !myProfile.isDouble);
		Utils.SetText (FindInView ("btnDouble"),price);

		GameObject top = FindInView ("top");
		Utils.SetText (Utils.Find ("btnAchievements", top), myProfile.numTasks.ToString());
		Utils.SetText (Utils.Find ("btnGems", top), myProfile.gems.ToString());
		Utils.SetText (Utils.Find ("btnBank", top), myProfile.coins.ToString());


		GameObject data = FindInView ("data");
		// All four data rows start hidden. A row reappears only if the profile task at the same
		// index has newCup, so data needs at least myProfile.tasks.Length children.
		Utils.SetVisibility (data.transform.GetChild (0).gameObject, false);
		Utils.SetVisibility (data.transform.GetChild (1).gameObject, false);
		Utils.SetVisibility (data.transform.GetChild (2).gameObject, false);
		Utils.SetVisibility (data.transform.GetChild (3).gameObject, false);

		string _tx1 = tx1;
		string _tx2 = tx2;
		string _tx3 = tx3;
		string _tx4 = tx4;

		// %w takes each of the four tasks' word counts. %d differs per row: days for row 1, the
		// current domain title for row 2, the current word's first letter for row 3 and its length
		// for row 4. For example, a five-letter word turns %d in row 4 into 5.
		_tx1 = _tx1.Replace("%w", _tasks[0].words.ToString());
		_tx2 = _tx2.Replace("%w", _tasks[1].words.ToString());
		_tx3 = _tx3.Replace("%w", _tasks[2].words.ToString());
		_tx4 = _tx4.Replace("%w", _tasks[3].words.ToString());

		_tx1 = _tx1.Replace("%d", _tasks[0].days.ToString());
		_tx2 = _tx2.Replace("%d", myProfile.crrDomain.title);
		_tx3 = _tx3.Replace("%d", myProfile.crrWord.title.Substring (0, 1));
		_tx4 = _tx4.Replace("%d", myProfile.crrWord.title.Length.ToString());

		for(int i = 0; i < myProfile.tasks.Length; i++){
			TaskProfile my_task = myProfile.tasks [i];
			if (my_task.newCup) {
				Utils.SetVisibility (data.transform.GetChild (i).gameObject, true);
			}
		}

		Utils.SetText (data.transform.GetChild (0).gameObject, _tx1);
		Utils.SetText (data.transform.GetChild (1).gameObject, _tx2);
		Utils.SetText (data.transform.GetChild (2).gameObject, _tx3);
		Utils.SetText (data.transform.GetChild (3).gameObject, _tx4);

		Utils.SetText (FindInView ("cup"), myProfile.numTasks.ToString());

	}

	/// <summary>
	/// A single purchase hides both buttons when the bought item has both the noads and isDouble
	/// flags.
	/// </summary>
	public void ItemBought(){
		BankItem item = IAP.CRR_ITEM;
		if (item.noads) {
			Utils.SetVisibility (FindInView ("btnRemoveAds"), false);
		}
		if (item.isDouble) {
			Utils.SetVisibility (FindInView ("btnDouble"), false);
		}
	}

}
