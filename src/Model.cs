using UnityEngine;
using System.Reflection;

[System.Serializable]
public class Model {
    private string saveDataName;
    public Model() {

    }
    /**
     * Establece el nombre los datos a guardar o a cargar (los datos que estan guardados siempre se llaman con el mismo nombre)
     * @param name El nombre de los datos
     */
    public void SetSaveDataName(string name) {
        this.saveDataName = name;
    }
    /**
     * Guarda los datos en local
     */
    public void Save() {
		PlayerPrefs.SetString (this.saveDataName, this.GetDataAsJson());
	}
    /**
     * Obtiene los datos en formato Json
     * @return string
     */
    public string GetDataAsJson() {

        return JsonUtility.ToJson(this);
    }
    /**
     * Configura los datos con un JSON
     * @param string en formato JSON
     */
    public void SetDataFromJson(string data) {
        JsonUtility.FromJsonOverwrite(data, this);
    }
    /**
     * Carga los datos en local
     * @return bool si existen los datos o no
     */
    public bool Load() {
		if(PlayerPrefs.HasKey(this.saveDataName)) {
            this.SetDataFromJson(PlayerPrefs.GetString(this.saveDataName));
			return true;
		} else {
			return false;
		}
	}
    public void CopyFrom(Model model) {
        System.Type type = model.GetType();
        FieldInfo[] infos = type.GetFields();
        foreach (FieldInfo info in infos) {
            string name = info.Name;
            FieldInfo target = this.GetType().GetField(name);
            if (target != null) {
                target.SetValue(this, info.GetValue(model));
            }

        }
    }
}
