/*
 * Holds the action keys for the achievements screen's UI refresh, data refresh and share events.
 */
using UnityEngine;

public class Achevements : Model {

    public static string UPDATE_UI = "Achevements.UPDATE_UI";
    public static string UPDATE_DATA = "Achevements.UPDATE_DATA";
    public static string SHARE = "Achevments.SHARE";

    public Achevements ():base() {

    }
}
