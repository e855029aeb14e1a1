// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): buttons and toggles
// that call their listeners, texts and images that keep what they are given. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		private List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void RemoveAllListeners() {
			listeners.Clear();
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T0> {
		private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			listeners.Add(call);
		}

		public void RemoveAllListeners() {
			listeners.Clear();
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in listeners.ToArray()) {
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Button : Behaviour {
		public class ButtonClickedEvent : Events.UnityEvent {
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/// Setting isOn to a new value calls onValueChanged, as in Unity.
	public class Toggle : Behaviour {
		public class ToggleEvent : Events.UnityEvent<bool> {
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool mIsOn = true;

		public bool isOn {
			get { return mIsOn; }
			set {
				if (mIsOn != value) {
					mIsOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Text : Behaviour {
		public string text = string.Empty;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class GridLayoutGroup : Behaviour {
	}

	public class RectOffset {
		public int top;
	}

	public class VerticalLayoutGroup : Behaviour {
		public RectOffset padding = new RectOffset();
	}
}
