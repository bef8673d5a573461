// Stand-in for Unity Standard Assets' CrossPlatformInput: the buttons and axes that the start sets, and TouchPad's touch flag.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static Dictionary<string, float> v = new Dictionary<string, float> ();
		public static float GetAxis (string n) { return v.TryGetValue (n, out float f) ? f : 0; }
		public static bool GetButton (string n) { return GetAxis (n) != 0; }
		public static void SetAxis (string n, float f) { v[n] = f; }
	}

	public class TouchPad {
		public static bool dontMess;
	}
}
