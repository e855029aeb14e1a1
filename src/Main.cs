/*
 * Entry point. On Awake it registers itself with Utils, hides the root UI's children, starts the
 * event controller and builds the app controller on that root. It then hosts the coroutines behind
 * Utils' static helpers: delayed calls, timed removal, web requests, image downloads, screenshots
 * and screenshot upload. Each result is delivered by calling a named public method on a controller
 * through Utils.Call.
 */
using UnityEngine;
using System.Collections;

public class Main : MonoBehaviour {

	void Awake() {
		Init ();
	}
	
	void Init () {

		Utils.SetRoot (this);
		// SetRoot must come first, since GetRoot returns the RootUI child it looks up.
		Utils.HideAllChidren (Utils.GetRoot());

		EventController.Start ();
		new AppController ().SetView (new View ().SetContent(Utils.GetRoot())).Setup ();
	}
	public void DelayCall(Controller cls, string func, float delay, object[] param = null) {
		StartCoroutine (DelayFunction(cls, func, delay, param));
	}
	IEnumerator DelayFunction(Controller cls, string func, float _delay, object[] param) {	
		yield return new WaitForSeconds (_delay);
		Utils.Call (cls, func, param);
	}
	public GameObject Attach(GameObject _prefab, GameObject parent) {
		GameObject aux = (GameObject)Instantiate(_prefab);
		// Passing false keeps the prefab's local position, rotation and scale under the new
		// parent.
		aux.transform.SetParent (parent.transform, false);
		return aux;
	}
	public void RemoveAfter(GameObject gm, float _delay) {
		StartCoroutine (_RemoveAfter(gm, _delay));
	}
	IEnumerator _RemoveAfter(GameObject gm, float _delay) {	
		yield return new WaitForSeconds (_delay);
		DestroyImmediate (gm);
	}

	/// <summary>
	/// With param it sends a POST form, using each WWWModel's data as the field name and value as
	/// the field value; without it, a GET. The callback receives Sync.ERROR with the error text or
	/// Sync.RESPONSE with the body.
	/// </summary>
	IEnumerator _GetWWW(Controller cls, string func, string path, WWWModel[] param) {
		WWW www;

		if (param != null) {
			WWWForm dic = new WWWForm();
			for (int i = 0; i < param.Length; i++) {
				dic.AddField(param[i].data, param[i].value);
			}
			www = new WWW(path, dic);
		}
		else {
			www = new WWW(path);
		}
		
		yield return www;
		if (www.error != null) {
			Utils.Call (cls, func, Sync.ERROR, www.error);
		} else {
			Utils.Call (cls, func, Sync.RESPONSE, www.text);
		}
	}

	public void GetWWWImage(Controller cls, string func, string path) {
		StartCoroutine (_GetWWWImage(cls, func, path));
	}
	IEnumerator _GetWWWImage(Controller cls, string func, string path) {
		WWW www = new WWW(path);

		yield return www;
		// Small placeholder; LoadImageIntoTexture resizes it to the downloaded image.
		Texture2D tex = new Texture2D (4, 4, TextureFormat.DXT1, false);

		if (www.error != null) {
			Utils.Call (cls, func, Sync.ERROR, null);
		} else {

			www.LoadImageIntoTexture (tex);
			Utils.Call (cls, func, Sync.RESPONSE, tex);
		}
	}
	
	public void GetWWW(Controller cls, string func, string path, WWWModel[] param) {
		StartCoroutine (_GetWWW(cls, func, path, param));
	}
	public void GetScreenShot(Controller cnt, string func, object[] param) {
		StartCoroutine (_GetScreenShot (cnt, func, param));
	}	
	IEnumerator _GetScreenShot(Controller cnt, string func, params object[] param) {
		// Waiting for the end of the frame lets the frame finish rendering before ReadPixels
		// copies the screen.
		yield return new WaitForEndOfFrame();
		Texture2D sh = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		sh.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0, 0);
		sh.Apply();
		// The PNG bytes stay in Utils.screenshot for SaveScreenAndShare to upload; the texture
		// itself is destroyed once encoded.
		Utils.screenshot = sh.EncodeToPNG();
		Destroy (sh);
		
		Utils.Call(cnt, func, param);
	}
	public void SaveScreenAndShare(string title, string desc, string path) {
		StartCoroutine (_OnScreenSaved (title, desc, path));
	}	
	/// <summary>
	/// Uploads Utils.screenshot as a form file, so GetScreenShot must have run first; on success
	/// the response data goes to FacebookController.Share.
	/// </summary>
	IEnumerator _OnScreenSaved(string title, string desc, string path) {
		var form = new WWWForm();

		form.AddField("action", "Upload Image");
		form.AddBinaryData("fileUpload", Utils.screenshot, "screenShot.png", "image/png");
		
		WWW www = new WWW(path, form);
		yield return www;
		
		if (www.error != null) {
			Utils.Print("error");
		} else {
			FacebookController.Share(title, desc, www.data);
		}
	}
}
