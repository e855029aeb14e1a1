using System.Collections.Generic;

public class EventController : Controller {
    public List<Event> events;

    private static EventController instance;
    /**
     * Inicia el controlador
     */
    public static void Start () {
        instance = new EventController ();
        instance.Setup ();	
    }
    /**
     * Envia un evento a llamar a todos los controladores registrados con su funcion correspondiente
     * @param _id ID del evento que se llamar
	 * @param _arguments Array con argumentos que se enviarn a la funcion
     */
    public static void SendSingleAction (string _id, params object[] _arguments) {
        List<Event> crrEvents = instance.GetEventsByID(_id);
        for(int i=0; i<crrEvents.Count; i++) {
            Event crrEvent = crrEvents[i];
            if(_arguments != null) {
                Utils.Call (crrEvent.cls, crrEvent.func, _arguments);
            } else {
                Utils.Call (crrEvent.cls, crrEvent.func);
            }
        }
    }
    /**
     * Registra un evento
     * @param _id ID del evento
     * @param _cls Clase del controlador 
	 * @param _func nombre de la funcion a llamar
     */
    public static void RegisterEvent (string _id, Controller _cls, string _func) {
        instance.RegisterSingleEvent (_id, _cls, _func);
    }
    /**
     * Desrregistra el controlador de los eventos
     * @param _cls Clase del controlador
     */
    public static void UnregisterController (Controller _cls) {
        instance.UnregisterControllerEvents (_cls);
    }
    /**
     * Inicializa el controlador de eventos
     */
    public override void Setup () {
        this.events = new List<Event> ();
        base.Setup ();
    }
    /**
     * Registra un evento
     * @param _id ID del evento
     * @param _cls Clase del controlador
	 * @param _func nombre de la funcion a llamar
     */
    public void RegisterSingleEvent (string _id, Controller _cls, string _func = null) {
        Event evt = new Event ();
        evt.id = _id;
        evt.cls = _cls;
        evt.func = _func;
        events.Add (evt);
    }
    /**
	 * Desregistra todos los eventos de un controlador
     * @param _cls Clase del controlador
     */
    public void UnregisterControllerEvents (Controller _cls) {

        for(int i=0; i<events.Count; i++) {

            if(this.events[i].cls == _cls) {
                events.RemoveAt (i);
                i--;
            }

        }

    }
    /**
     * Obtiene todos los eventos con un ID en concreto
	 * @param _id ID del evento
	 * @return lista de eventos
     */
    public List<Event> GetEventsByID(string _id) {
        List<Event> crrEvents = new List<Event>();
        for(int i=0; i<events.Count; i++) {
            if(events[i].id == _id) {
                crrEvents.Add(events[i]);
            }
        }
        return crrEvents;
    }


}
