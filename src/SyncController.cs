/*
 * Sends save and load requests to the configured server. SetModel must run first, since every call
 * reads the Sync model. A load starts both a timeout and the request, and whichever finishes first
 * calls back the stored controller method.
 */
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class SyncController : Controller {
    private Sync sync;

    public SyncController() : base() {

    }

    public override void Setup () {
        base.Setup ();
    }

    public void SetModel(Sync _sync) {
        this.sync = _sync;
    }

    public void SaveData(WWWModel[] param) {
        Utils.GetWWW(this, "DataSaved", sync.serverIP+sync.savePath, param);        
    }

    public void DataSaved(string param, string msg) {
    }

    public void LoadData(Controller cnt, string func,  WWWModel[] param) {
        sync.retCnt = cnt;
        sync.retFunc = func;
        // Cleared so that the first of OnTimeOut or OnReceived delivers the result and the later
        // one is ignored.
        sync.loaded = false;

        Utils.DelayCall(this, "OnTimeOut", sync.timeOut);
        Utils.GetWWW(this, "OnReceived", sync.serverIP+sync.loadPath, param);
    }

    public void OnTimeOut(){
        if(!sync.loaded){
            sync.loaded = true;
            Utils.Call(sync.retCnt, sync.retFunc, Sync.TIME_OUT, string.Empty);
        }
    }

    public void OnReceived(string param, string msg) {
        if(!sync.loaded){
            sync.loaded = true;
            Utils.Call(sync.retCnt, sync.retFunc, param, msg);
        }
    }



}
