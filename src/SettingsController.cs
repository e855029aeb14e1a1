using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Runs the settings popup. Setup wires each button to a handler that sends its Settings action,
/// and wires the sound and music toggles to handlers that send their current on state. Share,
/// invite and rate hide their own button once pressed. UpdateUI fills texts and toggles and may
/// reveal rate, and IAP.BOUGHT hides remove-ads after a no-ads purchase.
/// </summary>
public class SettingsController : Controller {

	public override void Setup()
	{
		DoClick (FindInView ("btnClose"), "Dispose");

		RegisterAction (Settings.UPDATE_UI, "UpdateUI");

		Utils.DoToggle (FindInView ("btnSound"), this, "SetSound");
		Utils.DoToggle (FindInView ("btnMusic"), this, "SetMusic");

		DoClick (FindInView ("btnShare"), "Share");
		// Share is shown only when the profile's canShowShare flag allows it.
		Utils.SetVisibility (FindInView ("btnShare"), App.Instance.myProfile.canShowShare);

		DoClick (FindInView ("btnInvite"), "Invite");

		GameObject btnRate = FindInView ("btnRate");
		// Rate starts hidden, and only UpdateUI can reveal it.
		Utils.SetVisibility (btnRate, false);
		DoClick (btnRate, "Rate");

		DoClick (FindInView ("btnRemoveAds"), "RemoveAds");

		base.Setup ();

		// Remove-ads visibility is set after base.Setup from the profile's removeAds flag, so it
		// is hidden for profiles that already removed ads.
		Utils.SetVisibility (FindInView ("btnRemoveAds"), !App.Instance.myProfile.removeAds);
		RegisterAction (IAP.BOUGHT, "ItemBought");
	}

	public void SetSound(){
		// Reads the toggle's isOn when called and sends it wrapped in a single object.
		SendAction (Settings.SET_SOUND, Utils.Make1Object (FindInView ("btnSound").GetComponent<Toggle> ().isOn));
	}

	public void SetMusic(){
		SendAction (Settings.SET_MUSIC, Utils.Make1Object (FindInView ("btnMusic").GetComponent<Toggle> ().isOn));
	}

	public void Share(){
		Utils.SetVisibility (FindInView ("btnShare"), false);
		SendAction (Settings.SHARE);
	}

	public void Invite(){
		Utils.SetVisibility (FindInView ("btnInvite"), false);
		SendAction (Settings.INVITE);
	}

	public void Rate(){
		Utils.SetVisibility (FindInView ("btnRate"), false);
		SendAction (Settings.RATE);
	}

	public void RemoveAds(){
		SendAction (Settings.REMOVE_ADS);
	}

	public void UpdateUI(string settingsTitle, bool isSound, bool isMusic, string gems, string coinsPerFriend, int level, bool canRate){
		Utils.SetText (GetViewContent(), settingsTitle);
		var toggleSound = FindInView ("btnSound").GetComponent<Toggle>();
		toggleSound.isOn = isSound;
		var toggleMusic = FindInView ("btnMusic").GetComponent<Toggle>();
		toggleMusic.isOn = isMusic;
		Utils.SetText (FindInView("btnShare"), gems);
		Utils.SetText (FindInView("btnInvite"), coinsPerFriend);
		GameObject btnRate = FindInView ("btnRate");
		// Rate appears on levels 1, 5, 9, 13 and 17 when canRate is true; for example, level 9
		// gives (9-1)%4 == 0. Level 21 passes the modulo test but fails level < 20. This branch
		// only ever shows the button.
		if ((level-1) %4 == 0 && canRate && level < 20) {
			Utils.SetVisibility (btnRate, true);
		}	
	}

	/// <summary>
	/// Reads the item just bought from IAP.CRR_ITEM and hides remove-ads only when that item
	/// carries noads.
	/// </summary>
	public void ItemBought(){
		BankItem item = IAP.CRR_ITEM;
		if (item.noads) {
			Utils.SetVisibility (FindInView ("btnRemoveAds"), false);
		}
	}
}
