// Stand-in for the sample assets' cross-platform input: the virtual axes that the on-screen joystick
// sets. The host sets them with SetAxis, as a drag on the joystick would.
using System.Collections.Generic;

namespace UnitySampleAssets.CrossPlatformInput {

	public static class CrossPlatformInputManager {
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

		public static float GetAxis(string name) {
			float value;
			return _axes.TryGetValue(name, out value) ? value : 0f;
		}

		public static void SetAxis(string name, float value) {
			_axes[name] = value;
		}
	}
}
