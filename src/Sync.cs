/*
 * Holds the server address and the load and save paths, along with the pending load's callback
 * target, completion flag and timeout, which SyncController reads and updates.
 */
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class Sync : Model {

    public static string ERROR = "Sync.ERROR";
    public static string TIME_OUT = "Sync.TIME_OUT";
    public static string RESPONSE = "Sync.RESPONSE";

    public string serverIP;
    public string loadPath;
    public string savePath;
    public string dataName;

    public Controller retCnt;
    public string retFunc;
    public bool loaded;
    public float timeOut;
    public Sync () : base() {
       
    }
}
