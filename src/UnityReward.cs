/*
 * Shows a Unity Ads video and reports the result as the COMPLETED or ERROR action. _Setup must
 * create the shared instance before ShowReward, which resets the retry count and then polls until
 * an ad is ready.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class UnityReward : Controller {

	public static string CRR_REWARD;
	public static string COMPLETED = "UnityReward.COMPLETED";
	public static string ERROR = "UnityReward.ERROR";

	private static UnityReward instance;
	private int numTries;
    
	public UnityReward() {}

    public override void Setup() {
        base.Setup();
    }

	public static void _Setup() {
		instance = new UnityReward();
	}

	/// <summary>
	/// Checks again every 0.1 seconds while no ad is ready. The 50th failed check sends ERROR
	/// instead, about 4.9 seconds after the first.
	/// </summary>
	public void _ShowReward () {
		if(!Advertisement.IsReady()) {
			numTries++;
			if (numTries < 50) {
				// The method is called by name through reflection, so it must stay public.
				Utils.DelayCall (instance, "_ShowReward", 0.1f);
			} else {
				instance.SendAction (ERROR);
			}
			return;
		}

		var options = new ShowOptions { resultCallback = AddCallbackHandler };
		Advertisement.Show(options);
	}

	private void AddCallbackHandler(ShowResult result) {
		
		// Only a finished ad counts as completed; skipped and failed results both send ERROR.
		switch (result) {            
			case ShowResult.Failed:
			instance.SendAction (ERROR);
			break;
			
			case ShowResult.Finished:
			instance.SendAction (COMPLETED);
			break;            
			
			case ShowResult.Skipped:
			instance.SendAction (ERROR);
			break;            
		}
	}

	public static void ShowReward() {
		instance.numTries = 0;

		instance._ShowReward ();
	}
}
