/*
 * Keeps the action keys that the Facebook controller broadcasts for login, share, invite and
 * screen-share results, along with the connected user's id and the permission list requested at
 * login.
 */
using UnityEngine;
using System.Collections.Generic;


public class FacebookModel : Model {
    public static string CONNECT = "FacebookModel.CONNECT";
    public static string INVITE_SENT = "FacebookModel.INVITE_SENT";
    public static string SHARE_SENT = "FacebookModel.SHARE_SENT";
    public static string SHARE_ERROR = "FacebookModel.SHARE_ERROR";
    public static string SCREEN_SHARED = "FacebookModel.SCREEN_SHARED";
    public static string LOGGED_FOR_PUBLISH = "FacebookModel.LOGGED_FOR_PUBLISH";
    public static string CONNECT_ERROR = "FacebookModel.CONNECT_ERROR";

    /**
     * Variables
     */
    public string id;
    public List<string> perms;


    /**
     * Constructor
     */
    public FacebookModel() {
        // Both plain login and login-before-publishing request only this publish permission.
        perms = new List<string>();
        perms.Add("publish_actions");
    }
}
