/*
 * Shared base for the bank popups. Setup hides every row and listens for IAP.BOUGHT. SetItems
 * binds each BankItem to the row at the same index and keeps the array, which ItemBought later
 * walks to hide no-ads rows after such a purchase. UpdateUI must run before SetItems, as
 * ScenesController orders it, because SetItems writes the noads label that UpdateUI stores.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankController : Controller {
	
	private string noads;
	/// <summary>
	/// Set by SetItems; ItemBought indexes it, so a purchase before SetItems finds it null.
	/// </summary>
	private BankItem[] _items;
	
	public BankController(){
	}
	
	public override void Setup(){
		GameObject its = FindInView("items");
		
		//This fixes the empty space at top of this popup...
		its.GetComponent<VerticalLayoutGroup>().padding.top = 0;
		
		Utils.HideAllChidren(its, true);
		
		RegisterAction(IAP.BOUGHT, "ItemBought");
		
		base.Setup ();
	}
	
	public void ItemBought(){
	    BankItem itm = IAP.CRR_ITEM;
	    if (itm.noads){
	        GameObject its = FindInView("items");
	        BankItem[] items = this._items;
	        for (int i=0; i<items.Length; i++){
	            // Row i matches items[i] because SetItems bound them by the same index.
	            GameObject it = its.transform.GetChild(i).gameObject;
	            BankItem bi = items[i];
	            if (bi.noads){
	                Utils.SetVisibility(it, false);
	            }
	        }
	    }
	}
	
	public void UpdateUI(string title, string btnCont, string _noads){
		Utils.SetText(GetViewContent(), title);
		Utils.SetVisibility(FindInView("Text2"), false);
		Utils.SetVisibility(FindInView("btnWatch"), false);
		noads = _noads;
	}
	
	
	
	public void OnBuy(BankItem _item, GameObject item){
		if (_item.share){
            Utils.SetVisibility(item, false);
		}
		
		SendAction(BankItem.SELECTED, _item);
	}
	
	public void SetItems(BankItem[] _items){
		GameObject its = FindInView("items");
		this._items = _items;
		for (int i=0; i<_items.Length; i++){
 			GameObject item = its.transform.GetChild(i).gameObject;
            Utils.SetVisibility(item, true);
			BankItem bi = _items[i];
			// All three backgrounds call OnBuy with the same item and row, so a tap on whichever
			// one is visible buys that item.
			DoClick(Utils.Find("bg", item), "OnBuy", bi, item);
			DoClick(Utils.Find("share_bg", item), "OnBuy", bi, item);
			DoClick(Utils.Find("best_bg", item), "OnBuy", bi, item);
			Utils.HideAllChidren(item);
			GameObject sub = Utils.Find("right", item);
			Utils.SetVisibility(Utils.Find("bg", item), true);
			Utils.SetVisibility(sub, true);
			Utils.SetVisibility(Utils.Find("icon", item), true);
			
			if (bi.share){// SHARE ITEM
				Utils.SetVisibility(Utils.Find("btnShare", item), true);
				Utils.SetVisibility(Utils.Find("share_bg", item), true);
				Utils.SetVisibility(item, App.Instance.myProfile.canShowShare);
			}
			
			if (bi.best){
				Utils.SetVisibility(Utils.Find("best", item), true);
				Utils.SetVisibility(Utils.Find("best_bg", item), true);
			}
			
			// Coins, gems and the no-ads label are written to the same row in that order, so the
			// last one applied is what shows; an item with coins 100 and gems 5 shows 5.
			Utils.SetText(sub, bi.price);
			if (bi.coins > 0){
				Utils.SetText(item, bi.coins);
			}
			if (bi.gems > 0){
				Utils.SetText(item, bi.gems);
			}
			if (bi.noads){
				Utils.SetText(item, noads);
				Utils.SetVisibility(item, !App.Instance.myProfile.removeAds);
			}
			
			Image iconImage = Utils.Find("icon", item).GetComponent<Image>();
			
			Texture2D tx = Resources.Load("bank/"+bi.icon) as Texture2D;
			iconImage.sprite = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0, 0));
			
			Utils.SetVisibility(Utils.Find("Text", item), true);
		}
	}
}
