/*
 * Runs a bank popup variant whose close button disposes it and whose watch button hides itself,
 * sends REWARD and closes. UpdateData then decides which of the bank items filled by SetItems stay
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoCoinsBankController : BankController
{
	public override void Setup()
	{
		DoClick(FindInView("btnClose"), "Dispose");
		DoClick(FindInView("btnWatch"), "DoReward");
		RegisterAction(NoCoinsBank.UPDATE_UI, "UpdateUI");
		RegisterAction(NoCoinsBank.UPDATE_DATA, "UpdateData");
		base.Setup();
	}

	public void DoReward(){
		Utils.SetVisibility(FindInView("btnWatch"), false);
		SendAction(NoCoinsBank.REWARD);
		Dispose();
	}

	/// <summary>
	/// _ft decides both whether the watch button shows and which item rows survive. Rows are
	/// matched to _items by child index, so the items container needs at least _items.Length
	/// children.
	/// </summary>
	public void UpdateData(BankItem[] _items, bool _ft, string subTitle){
		Utils.SetVisibility(FindInView("btnWatch"), _ft);

		GameObject txt2 = FindInView ("Text2");
		Utils.SetText (txt2, subTitle, true);
		Utils.SetVisibility (txt2, true);

		GameObject _items_ = FindInView ("items");
		_items_.GetComponent<VerticalLayoutGroup> ().padding.top = 100;
		Utils.HideAllChidren (_items_, true);
		SetItems (_items);

		// Without _ft, each item flagged noads is hidden. With it, only the first item and items
		// flagged best stay visible; for example, best on index 2 of four items leaves rows 0 and
		// 2.
		if(!_ft){
			for (int i = 0; i < _items.Length; i++) {
				if (_items [i].noads) {
					Utils.SetVisibility (_items_.transform.GetChild (i).gameObject, false);
				}
			}
		}
		else{
			for (int i = 0; i < _items.Length; i++) {
				Utils.SetVisibility (_items_.transform.GetChild (i).gameObject, false);
				if (i == 0 || _items [i].best) {
					Utils.SetVisibility (_items_.transform.GetChild (i).gameObject, true);
				}
			}
		}
	}
}
