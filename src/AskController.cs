/*
 * Drives the popup that ScenesController.ShowAsk opens. Setup wires the close and continue
 * buttons, and the continue button hides itself and sends Ask.SHARE. UpdateData copies a Profile's
 * pictures and word letters into child slots by index, then resizes the letter grid from the
 * current word's rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskController : Controller {
	
	public AskController(){
	}
	
	public override void Setup(){
		DisposeOnClick(FindInView("btnClose"));
		DoClick(Utils.Find("btnCont", GetViewContent()), "DoShare");
		
		RegisterAction(Ask.UPDATE_UI, "UpdateUI");
		RegisterAction(Ask.UPDATE_DATA, "UpdateData");
		
		// Shown again on every Setup because DoShare hides it after one tap.
		Utils.SetVisibility(FindInView("btnCont"), true);
		
		base.Setup ();
	}
	
	public void DoShare(){
		Utils.SetVisibility(FindInView("btnCont"), false);
		SendAction(Ask.SHARE);
	}
	
	public void UpdateUI(string title){
		Utils.SetText(GetViewContent(), title);
	}
	
	public void SetGrid(int[] rows){
		GameObject letters = FindInView("letters");
		letters.GetComponent<FlexibleGrid>().rows = rows;
		letters.GetComponent<FlexibleGrid>().Refresh();
	}
	
	public void UpdateData(Profile myProfile){
		Utils.SetVisibility(FindInView("btnWindow"), myProfile.hasWindow);
		GameObject pics = FindInView("pics");
        // Picture i goes into child i of "pics", so that container needs at least crrPics.Length
        // children.
        for (int i=0; i<myProfile.crrPics.Length; i++){
            Texture2D tx = myProfile.crrPics[i].texture;
            GameObject pic = pics.transform.GetChild(i).gameObject;

            Image crrPicImage = Utils.Find("src", pic).GetComponent<Image>();
            Utils.SetVisibility(Utils.Find("win", pic), false);
            crrPicImage.sprite = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0, 0));
        }
        
        GameObject letters = FindInView("letters");
        // Hiding every container first leaves the unused ones hidden; with 5 word keys and 8
        // containers, containers 5 to 7 stay hidden.
        Utils.HideAllChidren(letters);

		for (int i=0; i<myProfile.wordKeys.Length; i++){
		    Key wk = myProfile.wordKeys[i];
		    GameObject container = letters.transform.GetChild(i).gameObject;
		    Utils.SetVisibility(container, true);
		    Utils.HideAllChidren(container);
		    
		    Utils.SetText(container, wk.letter);
		    
		    Utils.SetVisibility(Utils.Find("Text", container), true);
		}
		
		SetGrid(myProfile.crrWord.rows);
	}
	
}
