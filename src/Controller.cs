using UnityEngine;

public class Controller {
    public static string DISPOSE = "Dispose";
    /**
     * Variables
     */
    private View mView;
    /**
     * Constructor
     */
    public Controller() {
        
    }
    /**
     * Establece la vista en el controlador
     * @param Instancia de la clase
     * @return this
     */
    public Controller SetView(View _param){
        this.mView = _param;
        Utils.SetVisibility(this.mView.GetContent(), true);
        return this;
    }
    /**
     * Obtiene el objeto de la vista guardado en el controlador
     * @return View
     */
    public View GetView() {
        return this.mView;
    }
    /**
     * Obtiene el elemento del objeto de la vista guardado en el controlador
     * @return GameObject
     */
    public GameObject GetViewContent() {
        return this.GetView().GetContent();
    }
    /**
     * Establece el objeto de la vista al controlador
     * @ _param GameObject
     */
    public void SetViewContent(GameObject _param) {
        this.GetView().SetContent(_param);
    }
    /**
     * Busca un dato en la vista
     * @param _param el nombre del objeto
     * @return GameObject con el elemento encontrado
     */
    public GameObject FindInView(string _param) {
        return GetView().Find (_param);
    }
    /**
     * Desrregista el controlador del controlador de eventos
     */
    public virtual void Dispose(){
        Utils.SetVisibility(GetViewContent(), false);
        EventController.UnregisterController(this);
    }
    /**
     * Enlaza el evento de click de un elemento con la funcion de una clase
     * @param _param el nombre del objeto
     * @param _func la funcion del onClick
     * @param _value2 los valores que se enviaran a la funcion
     */
    public void DoClick(GameObject _param, string _func, params object[] _value2) {
        Utils.DoClick (_param, this, _func, _value2);
    }
    /**
     * Envia la accion
     * @param _param el nombre del ID de la accion
     * @param _arguments Argumentos a enlazar con la accion
     */
    public void SendAction(string _param, params object[] _arguments) {
        EventController.SendSingleAction (_param, _arguments);
    }
    /**
     * Envia un evento OnClickk
     * @param _param el nombre del objeto
     * @param _arguments Argumentos a enlazar con el OnClick
     */
    public void SendClick(GameObject _param, params object[] _arguments) {
        int len = _arguments.Length;
        if(_arguments.Length == 1){
            len = 2;
        }
        object [] args = new object[len];
        for (int i = 0; i < _arguments.Length; i++) {
            args [i] = _arguments [i];
        }
        if(_arguments.Length == 1){
            args [_arguments.Length] = null;
        }

        DoClick(_param, "SendAction", args);
    }
    /**
     * Registra la accion
     * @param _id el nombre del ID de la accion
     * @param _func el nombre de la funcion a llamar
     */
    public void RegisterAction(string _id, string _func) {
        EventController.RegisterEvent(_id, this, _func);
    }
    /**
     * Llama a una funcion cuando pasado un tiempo
     * @param func nombre de la funcion que se llamara
     * @param delay el tiempo que se ha de esperar
     * @param param Parametros enlazados a la funcion
     */
    public void DelayCall(string func, float delay, params object[] param) {
        Utils.DelayCall(this, func, delay, param);
    }
    /**
     * Inicia los datos
     */
	public virtual void Setup(){}
    /**
     * Enla el onclick de un boton para que este cierre el controlador correspondiente
     * @param _param el nombre del objeto
     */
    public void DisposeOnClick(GameObject _param) {
        DoClick(_param, "Dispose");
    }
}
