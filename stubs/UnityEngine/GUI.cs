// Stand-in for Unity's immediate-mode GUI (namespace UnityEngine): nothing is drawn; each Button,
// Label and DrawTexture call of the OnGUI pass is recorded (kind, text or texture name, style name,
// rect, origin top left), and a click given to the host goes to one pass, where the first Button
// whose rect holds it returns true.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public float fixedWidth, fixedHeight;
		public GUIStyle(string name) { this.name = name; }
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle button = new GUIStyle("button"), label = new GUIStyle("label");
		public GUIStyle horizontalSlider = new GUIStyle("horizontalslider"), horizontalSliderThumb = new GUIStyle("horizontalsliderthumb");
	}

	public static class GUI
	{
		public struct Record
		{
			public string kind, content, style;
			public Rect rect;
			public override string ToString() => $"{kind} \"{content}\" {style} {rect}";
		}

		public static GUISkin skin;
		/// <summary>What the last pass drew.</summary>
		public static List<Record> drawn = new List<Record>();
		static List<Record> pass = new List<Record>();
		static Vector2? click;

		/// <summary>Set by the host: a click (top-left origin) for the next pass.</summary>
		public static void Click(float x, float y) => click = new Vector2(x, y);

		internal static void BeginPass()
		{
			pass = new List<Record>();
			skin = null;
		}

		internal static void EndPass()
		{
			drawn = pass;
			click = null;
		}

		static void Add(string kind, string content, GUIStyle style, Rect rect) =>
			pass.Add(new Record { kind = kind, content = content, style = style?.name, rect = rect });

		static bool Pressed(Rect rect)
		{
			if (click == null || !rect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect rect, string text, GUIStyle style) { Add("Button", text, style, rect); return Pressed(rect); }
		public static bool Button(Rect rect, Texture image, GUIStyle style) { Add("Button", image?.name, style, rect); return Pressed(rect); }
		public static bool Button(Rect rect, string text) => Button(rect, text, skin?.button ?? new GUIStyle("button"));
		public static void Label(Rect rect, string text, GUIStyle style) => Add("Label", text, style, rect);
		public static void Label(Rect rect, string text) => Label(rect, text, skin?.label ?? new GUIStyle("label"));
		public static void DrawTexture(Rect rect, Texture image) => Add("Texture", image?.name, null, rect);
		public static void DrawTexture(Rect rect, Texture image, ScaleMode scaleMode) => DrawTexture(rect, image);
		public static void DrawTexture(Rect rect, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(rect, image);
	}
}
