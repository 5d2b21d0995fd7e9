// Stand-in for the Unity 3 engine: immediate-mode GUI, GUI elements and the plain holders they draw.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Immediate-mode controls: each records what it drew, and a control reports the click of
	/// this frame that falls inside it.
	/// </summary>
	public static class GUI {
		public delegate void WindowFunction(int id);
		public static int depth;
		static Vector2 offset;
		static Stack<Vector2> offsets=new Stack<Vector2>();
		static Rect? view;
		
		static bool Draw(string kind, Rect rect, string text, Texture image, GUIStyle style) {
			Rect onScreen=new Rect(rect.x+offset.x,rect.y+offset.y,rect.width,rect.height);
			// A control wholly outside the open scroll view is clipped away: not drawn, not clicked.
			if (view.HasValue && (onScreen.x>=view.Value.x+view.Value.width || onScreen.x+onScreen.width<=view.Value.x
			                      || onScreen.y>=view.Value.y+view.Value.height || onScreen.y+onScreen.height<=view.Value.y)) return false;
			if (string.IsNullOrEmpty(text)) text=image ? image.name : style!=null && style.normal.background ? style.normal.background.name : "";
			Host.drawn.Add(new Drawn { kind=kind, text=text, rect=onScreen });
			return Host.click.HasValue && onScreen.Contains(Host.click.Value);
		}
		
		public static void Label(Rect position, string text) { Draw("Label",position,text,null,null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label",position,text,null,style); }
		public static void Box(Rect position, string text) { Draw("Box",position,text,null,null); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box",position,text,null,style); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Draw("Box",position,null,image,style); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture",position,null,image,null); }
		public static bool Button(Rect position, string text) { return Draw("Button",position,text,null,null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Draw("Button",position,text,null,style); }
		public static bool Button(Rect position, Texture image) { return Draw("Button",position,null,image,null); }
		
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			if (Draw("Slider",position,value.ToString("0.00"),null,null)) {
				value=leftValue+(Host.click.Value.x-offset.x-position.x)/position.width*(rightValue-leftValue);
			}
			return value;
		}
		
		public static int Toolbar(Rect position, int selected, Texture[] images, GUIStyle style) {
			float width=position.width/images.Length;
			for (int i=0; i<images.Length; i++) {
				if (Draw("Toolbar",new Rect(position.x+width*i,position.y,width,position.height),null,images[i],style)) selected=i;
			}
			return selected;
		}
		
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id,clientRect,func,text,null); }
		
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
			Draw("Window",clientRect,text,null,style);
			Push(new Vector2(clientRect.x,clientRect.y));
			func(id);
			offset=offsets.Pop();
			return clientRect;
		}
		
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			// The scroll bars keep the view inside the content.
			scrollPosition=new Vector2(Mathf.Clamp(scrollPosition.x,0,Math.Max(viewRect.width-position.width,0)),
			                           Mathf.Clamp(scrollPosition.y,0,Math.Max(viewRect.height-position.height,0)));
			view=position;
			Push(new Vector2(position.x-scrollPosition.x-viewRect.x,position.y-scrollPosition.y-viewRect.y));
			return scrollPosition;
		}
		
		public static void EndScrollView() {
			offset=offsets.Pop();
			view=null;
		}
		
		static void Push(Vector2 by) {
			offsets.Push(offset);
			offset+=by;
		}
		
		internal static void Reset() {
			offset=Vector2.zero;
			offsets.Clear();
			view=null;
		}
	}
	
	/// <summary>
	/// One control as the last frame drew it: its kind, its text (or texture name) and its
	/// rectangle on screen, origin top left.
	/// </summary>
	public struct Drawn {
		public string kind, text;
		public Rect rect;
	}
	
	/// <summary>
	/// Alignment of a GUIStyle's text.
	/// </summary>
	public enum TextAnchor {UpperCenter}
	
	/// <summary>
	/// A plain holder of a control's look.
	/// </summary>
	[Serializable]
	public class GUIStyle {
		public Font font;
		public GUIStyleState normal=new GUIStyleState();
		public TextAnchor alignment;
		public RectOffset padding=new RectOffset();
	}
	
	/// <summary>
	/// A plain holder of a control's look in one state.
	/// </summary>
	[Serializable]
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}
	
	/// <summary>
	/// A named placeholder; no picture.
	/// </summary>
	public class Texture : Object {}
	
	/// <summary>
	/// A named placeholder; no picture.
	/// </summary>
	public class Texture2D : Texture {}
	
	/// <summary>
	/// A named placeholder; no glyphs.
	/// </summary>
	public class Font : Object {}
	
	/// <summary>
	/// A plain holder of a colour.
	/// </summary>
	public class Material : Object {
		public Color color=Color.white;
	}
	
	/// <summary>
	/// Base of the elements drawn flat over the screen.
	/// </summary>
	public class GUIElement : Behaviour {}
	
	/// <summary>
	/// A flat picture: pixelInset placed at transform.position times the screen size.
	/// </summary>
	public class GUITexture : GUIElement {
		public Texture texture;
		public Rect pixelInset;
		public Color color=new Color(0.5f,0.5f,0.5f,0.5f);
		
		internal Rect screenRect {
			get {
				Vector3 at=transform.position;
				return new Rect(at.x*Screen.width+pixelInset.x,at.y*Screen.height+pixelInset.y,pixelInset.width,pixelInset.height);
			}
		}
		
		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.activeSelf && screenRect.Contains(screenPosition); }
	}
	
	/// <summary>
	/// A flat text with a pixel offset and a coloured material.
	/// </summary>
	public class GUIText : GUIElement {
		public string text="";
		public Vector2 pixelOffset;
		public Material material=new Material();
	}
	
	/// <summary>
	/// Finds the topmost enabled GUITexture at a screen point.
	/// </summary>
	public class GUILayer : Behaviour {
		public GUIElement HitTest(Vector3 screenPosition) {
			GUITexture top=null;
			foreach (GameObject go in Host.Live()) {
				GUITexture element=go.GetComponent<GUITexture>();
				if (element!=null && element.HitTest(screenPosition) && (top==null || go.transform.position.z>top.transform.position.z)) top=element;
			}
			return top;
		}
	}
}
