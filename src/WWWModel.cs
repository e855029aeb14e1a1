/*
 * Holds a data and value string pair; arrays of these go with each server request.
 */
using UnityEngine;

public class WWWModel : Model {
    public string data;
    public string value;
    public WWWModel() : base() {

    }
}
