/*
 * Shared static helpers. After Main calls SetRoot, this class holds that Main and its RootUI
 * child, and routes lookups, delayed calls, removal, web requests and screenshots through Main's
 * coroutines. It also invokes controller methods by name through reflection and wires buttons and
 * toggles to such calls. The rest are shuffles, comma-list conversions, text setting and date
 * arithmetic.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Reflection;
using UnityEngine.Events;
using System.Collections.Generic;


public class Utils {

	private static GameObject mRoot;
	private static Main mMain;
	public static byte[] screenshot;

    public Utils()
	{
	}

	public static void SetRoot(Main _param)
	{
		mMain = _param;
		// If Main has no direct child named RootUI, Find returns null and reading gameObject
		// throws.
		mRoot = mMain.gameObject.transform.Find ("RootUI").gameObject;
	}

	public static GameObject GetRoot()
	{		
		return mRoot; 
	}

	/// <summary>
	/// Searches under _value, or under the root UI when _value is null; a missing child throws
	/// instead of returning null.
	/// </summary>
	public static GameObject Find(string _param, GameObject _value = null)
	{
		GameObject aux = _value;
		if (aux == null) {
			aux = GetRoot();
		}
		
		return aux.transform.Find (_param).gameObject;
	}

	public static GameObject FindInMain(string _param)
	{		
		return mMain.transform.Find (_param).gameObject;
	}

	public static GameObject AddChild (GameObject _param, GameObject _value)
	{
		return null;
	}

	/// <summary>
	/// Puts a space after each argument, e.g. Print("a", 1) logs "a 1 ".
	/// </summary>
	public static void Print(params object[] _param)
	{
		string aux = string.Empty;
		for ( int i = 0; i < _param.Length; i++)
		{
			aux = aux + _param[i] + " ";
		}
		Debug.Log(aux);
	}

	public static void RemoveClick(System.Object _param)
	{
	}
	

	/// <summary>
	/// Relies on cls.ToString() returning a type name Type.GetType can resolve. GetMethod finds
	/// only public methods, and the arguments must match the method's parameters or Invoke throws.
	/// </summary>
	public static void Call(Controller cls, string func, params object[] _arguments)
	{
		System.Type thisType = System.Type.GetType(cls.ToString());
		MethodInfo theMethod = thisType.GetMethod(func);
		theMethod.Invoke(cls, _arguments );
	}

	public static void DoClick(GameObject _param, Controller cls, string func, params object[] param)
	{
		var btn = _param.GetComponent<Button> ();
		// Clearing old listeners first means repeated calls rebind the button instead of stacking
		// handlers.
		btn.onClick.RemoveAllListeners ();

		btn.onClick.AddListener(() => {
			// Clicks are ignored while the flag is off; otherwise a CLICK action is broadcast
			// before the target method runs.
			if (Event.CLICK_ENABLED) {
				EventController.SendSingleAction (Event.CLICK);
				
				Call(cls, func, param);
			}
		});
	}

	public static void DoToggle(GameObject _param, Controller cls, string func, params object[] param)
	{
		var btn = _param.GetComponent<Toggle> ();
		btn.onValueChanged.RemoveAllListeners ();

		// The toggle's new value is dropped; the target method receives only param.
		btn.onValueChanged.AddListener((value) => {
			if (Event.CLICK_ENABLED) {
				EventController.SendSingleAction (Event.CLICK);

				Call(cls, func, param);
			}
		});
	}

	public static int Random(int _param, int _value)
	{
		// The integer overload excludes the upper bound: Random(0, 3) returns 0, 1 or 2.
		return UnityEngine.Random.Range (_param, _value);
	}

	public static void SetVisibility(GameObject _param, bool _value)
	{
		_param.SetActive (_value);
	}
	
	public static void RemoveAllChildren(GameObject gm) {
		// Destroy is deferred to the end of the frame, so childCount does not change while this
		// loop runs.
		for (int i = gm.transform.childCount - 1; i >= 0; --i)  {
			GameObject.Destroy(gm.transform.GetChild(i).gameObject);
		}
	}
	
	public static void HideAllChidren(GameObject _param, bool how = false)
	{	
		int num = _param.transform.childCount;
		for (int i = 0; i < num; i++) {
			_param.transform.GetChild(i).gameObject.SetActive(how);
		}		
	}

	public static void ShuffleArray<T>(T[] arr) {
		// Fisher-Yates shuffle: position i swaps with a random index from i to the end, itself
		// included, so every order is equally likely.
		for (int i = 0; i < arr.Length; i++ ) {
			int rand =  Utils.Random(i, arr.Length);
			T aux = arr[i];
			arr[i] = arr[rand];
			arr[rand] = aux;
		}
	}

	public static void ShuffleList<T>(List<T> arr) {
		for( int i = 0; i < arr.Count; i++ ) {
			int rand = Utils.Random(i, arr.Count);
			T aux = arr[i];
			arr[i] = arr[rand];
			arr[rand] = aux;
		}
	}
	
	
	public static void SetText(GameObject _param, object _value, bool _isText = false)
	{
		GameObject gm = _param;
		// Unless _isText is set, the Text component is read from a child named Text.
		if (!_isText) {
			gm = _param.transform.Find ("Text").gameObject;
		}
		gm.GetComponent<Text> ().text = _value.ToString ();
	}
	
	public static void DelayCall(Controller cls, string func, float delay, params object[] _params)
	{
		mMain.DelayCall (cls, func, delay, _params);
	}
	
	public static void RemoveAfter(GameObject gm, float _delay)
	{
		mMain.RemoveAfter (gm, _delay);
	}

	public static GameObject Attach(GameObject gm, GameObject parent)
	{
		return mMain.Attach (gm, parent);
	}

	/// <summary>
	/// Joins with commas, e.g. [1, 2, 3] gives "1,2,3"; an empty list gives an empty string.
	/// </summary>
	public static string ListToString<T>(List<T> arr) {
		string _return = string.Empty;
		
		string _comma = string.Empty;
		for (int i = 0; i < arr.Count; i++) {
			
			_comma = ",";
			if (_return == string.Empty)
				_comma = string.Empty;
			
			_return = _return + _comma + arr[i].ToString();
		}
		
		return _return;
	}

	public static string ArrayoString<T>(T[] arr) {
		string _return = string.Empty;
		
		string _comma = string.Empty;
		for (int i = 0; i < arr.Length; i++) {
			
			_comma = ",";
			if (_return == string.Empty)
				_comma = string.Empty;
			
			_return = _return + _comma + arr[i].ToString();
		}
		
		return _return;
	}
	
	/// <summary>
	/// Each comma-separated piece must parse as an int, so an empty string or ",," throws a
	/// FormatException.
	/// </summary>
	public static List<int> StringToListInt(string _param) {
		string[] arr = _param.Split (new char[] {','});
		List<int> num = new List<int>();
		for (int i = 0; i < arr.Length; i++) {
			int aux = System.Convert.ToInt32(arr[i]);
			num.Add(aux);
		}
		
		return num;
	}
	
	public static List<string> StringToListString(string _param) {
		string[] arr = _param.Split (new char[] {','});
		List<string> num = new List<string>();
		for (int i = 0; i < arr.Length; i++) {
			string aux = arr[i];
			num.Add(aux);
		}		
		return num;
	}

	public static string[] StringToArrayString(string _param) {
		return _param.Split (new char[] {','});
	}
	
	public static void DoMoreGames(string _path)
	{
		Application.OpenURL (_path);
	}

	public static object[] Make1Object(object _param) {
		return new object[] { _param };
	}

	public static long GetTodayUTC() {
		// A Windows file time: 100-nanosecond ticks since the start of 1601, UTC.
		return System.DateTime.Now.ToFileTimeUtc();
	}

	public static void SendNotification(int time, string title) {
		UnityEngine.iOS.LocalNotification notif = new UnityEngine.iOS.LocalNotification();
		// Fires time seconds from now, through the iOS notification API.
		notif.fireDate = System.DateTime.Now.AddSeconds(time);
		notif.alertBody = title;
		UnityEngine.iOS.NotificationServices.ScheduleLocalNotification(notif);
	}

	public static long GetDateDif(long date1, long date2) {
		// Difference of two file times in whole seconds, truncated, e.g. 25,000,000 ticks gives 2.
		return GetRealDate(date1 - date2);
	}

	public static long GetRealDate(long date1) {
		// There are 10,000,000 file-time ticks per second.
		return date1 / 10000000;
	}

	public static void GetWWW(Controller cls, string func, string path, WWWModel[] param = null) {
		mMain.GetWWW (cls, func, path, param);
	}

	public static void GetWWWImage(Controller cls, string func, string path) {
		mMain.GetWWWImage (cls, func, path);
	}
	
	public static void GetScreenShot(Controller cnt, string func, params object[] param) {
		mMain.GetScreenShot (cnt, func, param);
	}

	public static void PlaySound(GameObject snd) {
		// Plays only while App.IS_SOUND is true.
		if (App.IS_SOUND) {
			snd.GetComponent<AudioSource>().Play();
		}
	}

	public static void SaveScreenAndShare(string title, string desc, string path) {
		mMain.SaveScreenAndShare (title, desc, path);
	}
}
