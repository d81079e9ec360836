// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): Text, Image, Button and Toggle hold
// their values; nothing is drawn. UnityEngine.SceneManagement and UnityEngine.EventSystems exist
// only for the scripts' using lines.
using System;

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		RectTransform _rectTransform;

		public RectTransform rectTransform {
			get { return _rectTransform ?? (_rectTransform = new RectTransform(transform)); }
		}
	}

	public class Button : MonoBehaviour {
	}

	/// <summary>
	/// Listeners on onValueChanged run when isOn changes.
	/// </summary>
	public class Toggle : MonoBehaviour {
		bool _isOn;

		public event Action<bool> onValueChanged;

		public bool isOn {
			get { return _isOn; }
			set {
				if (_isOn != value) {
					_isOn = value;
					if (onValueChanged != null) {
						onValueChanged(value);
					}
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	internal class SceneManagementNamespace {
	}
}

namespace UnityEngine.EventSystems {
	internal class EventSystemsNamespace {
	}
}
