using UnityEngine;
using UnityEngine.UI;

public class View {
    /**
     * Variables
     */
    private GameObject mContent;
    /**
     * Constructor
     */
    public View() {

    }
    /**
     * Establece el objeto de la vista 
     */
    public View SetContent(GameObject _param){
        mContent = _param;
        return this;
    }
    /**
     * Obtiene el objeto de la vista 
     */
    public GameObject GetContent() {
        return this.mContent;
    }
    /**
     * Busca un dato en la vista
     * @param _param el nombre del objeto
     * @return GameObject con el elemento encontrado
     */
    public GameObject Find(string _param) {
        return Utils.Find(_param, this.GetContent());
    }
    /**
     * Agrega un objeto a la vista
     * @param _param el nombre del objeto
     * @return GameObject con el elemento agregado
     */
    public GameObject AddChild(GameObject _param) {
        return Utils.AddChild(this.GetContent(), _param);
    }
}
