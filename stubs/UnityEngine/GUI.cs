// Plain stand-in for the Unity engine, written for this project's scripts: the immediate-mode GUI.
// Nothing is rendered: each call records what it draws for the host to print, and a button answers
// the click of this frame. GUI rects have their origin at the top left.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () => string.Format(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#} {2:0.#}x{3:0.#}", x, y, width, height);
	}

	public class GUIStyle { }

	public static class GUI {
		public static readonly List<string> drawn = new List<string>();
		static int clickFrame = -1;

		public static void Box (Rect position, string text) => Draw("Box", text, position);
		public static void Box (Rect position, string text, GUIStyle style) => Draw("Box", text, position);
		public static void Box (Rect position, Texture image) => Draw("Box", image?.name, position);
		public static void DrawTexture (Rect position, Texture image) => Draw("Texture", image?.name, position);
		public static bool Button (Rect position, string text) => Draw("Button", text, position);
		public static bool Button (Rect position, string text, GUIStyle style) => Draw("Button", text, position);
		public static bool Button (Rect position, Texture image) => Draw("Button", image?.name, position);

		// True for the first button that this frame's click falls in.
		static bool Draw (string kind, string text, Rect r) {
			drawn.Add($"{kind} \"{text}\" {r}");
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			if (kind != "Button" || !Input.GetMouseButtonUp(0) || clickFrame == Time.frameCount || x < r.x || y < r.y || x >= r.x + r.width || y >= r.y + r.height)
				return false;
			clickFrame = Time.frameCount;
			return true;
		}
	}
}
