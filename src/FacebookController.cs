using UnityEngine;
using System;
using Facebook.Unity;

public class FacebookController : Controller {
    /**
     * Variables
     */
    private static FacebookController instance;
    public FacebookModel model;
    public static BankItem crrBankItem;
    /**
     * Inicializa el controlador de Facebook
     */
    public static void Start(){
        if(instance == null) {
            instance = new FacebookController ();
            instance.model = new FacebookModel ();
            instance.Setup ();
        }
    }

    /**
     * Inicia los datos
     */
    public override void Setup(){
        if (!FB.IsInitialized) {
            FB.Init (instance.OnInit, instance.OnHide);
        } else {
            FB.ActivateApp ();
        }

        base.Setup ();
    }
    /**
     * LLamada desde la API de Facebook para iniciar la conexin con la cuenta.
     */
    public void OnInit() {
        if (!FB.IsInitialized) {
            FB.ActivateApp ();
        }
    }
    /**
     * Pausa o reanuda el juego cuando Facebook oculta o muestra la aplicacion
     */
    public void OnHide(bool isGameShown) {
        if (!isGameShown) {
            Time.timeScale = 0;
        } else {
            Time.timeScale = 1;
        }
    }
    /**
     * Listener del boton para hacer share del link
     * @param title 
	 * @param desc 
	 * @param link 
     */
    public static void Share(string title, string desc, string link) {
        FB.ShareLink(new Uri(link), title,
            desc, null,
            instance.OnShare);
    }
    /**
     * Envia una accion despendiendo de si el enlace ha sido enviado o ha sido cancelado
     * @param result Datos del boton share en facebook
     */
    private void OnShare(IShareResult result) {
        if (result.Cancelled || !String.IsNullOrEmpty (result.Error)) {
            SendAction (FacebookModel.SHARE_ERROR);
        } else if (!String.IsNullOrEmpty (result.PostId)) {
            SendAction (FacebookModel.SHARE_SENT);
        } else {
            SendAction (FacebookModel.SHARE_SENT);
        }
    }
    /**
     * Envia la informacin de la imagen en binario y del texto a la cuenta de Facebook
     * @param title
     * @param desc
     * @param picName
     */
    public void OnScreenShot(string title, string desc, string picName){
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", Utils.screenshot, picName);
        wwwForm.AddField("message", title+" "+desc);
        FB.API("me/photos", HttpMethod.POST, instance.OnScreenShared, wwwForm);
        Utils.screenshot = null;
    }
    /**
     * Pasa los parametros necesarios para hacer screenshot a la imagen
     * @param title
     * @param desc
     * @param picName
     */
    public static void ShareScreen(string title, string desc, string picName) {
        if(FB.IsLoggedIn) {
            Utils.GetScreenShot(instance, "OnScreenShot", new object[]{title, desc, picName});
        } else {
            LoginForPublish();
        }
    }
    /**
     * Envia una accion mostrando si se ha podido realizar el Share o no
     * @param result Datos del boton share en facebook
     */
    public void OnScreenShared(IGraphResult result){
        SendAction (FacebookModel.SCREEN_SHARED, new object[]{result.Error});
    }
    /**
     * 
     * @param appPath el path a la appStor o GooglePlay
     * @param picPath el path donde esta el Texture2D
     */
    public static void InviteFriends(string appPath, string picPath) {
        FB.Mobile.AppInvite (new Uri (appPath), new Uri (picPath), instance.OnInviteFriends);
    }
    /**
     * Envia la accion de invitacion enviada
     */
    private void OnInviteFriends(IAppInviteResult result) {
        SendAction (FacebookModel.INVITE_SENT);
    }
    /**
     * Si no se ha hecho login
     */
    public static void LoginForPublish() {
        FB.LogInWithPublishPermissions(instance.model.perms, instance.OnLoginForPublish);
    }
    /**
     * Envia si el login se ha realizado correctamente
     * @param result si el login se ha realizado correctamente
     */
    public void OnLoginForPublish(ILoginResult result){
        SendAction(FacebookModel.LOGGED_FOR_PUBLISH, Utils.Make1Object(result.Error));
    }
    /**
     * Listener del boton para hacer login
     */
    public static void Login() {
        FB.LogInWithPublishPermissions(instance.model.perms, instance.OnLogin);
    }
    /**
     * Observa si se ha hecho login o no
     */
    public static bool IsLogged() {
        return FB.IsLoggedIn;
    }

    /**
     * Envia los datos del login en el caso de estar logeado y en cambio de no estar logeado envia un error
     * @param result 
     */
    private void OnLogin(ILoginResult result) {
        if (FB.IsLoggedIn) {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            string userid = aToken.UserId;
            model.id = userid;
            SendAction (FacebookModel.CONNECT, Utils.Make1Object (userid));
        } else {
            SendAction (FacebookModel.CONNECT_ERROR);
        }
    }
}
