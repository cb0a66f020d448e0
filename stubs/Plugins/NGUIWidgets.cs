// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIFont, UISlider, UIPanel): they hold what a renderer would draw; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UIFont : MonoBehaviour {
	public enum SymbolStyle { None, Uncolored }
}

public class UILabel : UIWidget {
	public string text = "";
	public UIFont font;
	public int lineWidth;
	public bool supportEncoding = true;
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;

	// Size of the text in font-size units: with no font art, a CJK glyph counts one unit wide and
	// any other glyph half a unit; the height is the number of lines.
	public Vector2 relativeSize {
		get {
			string[] lines = (text ?? "").Split('\n');
			float width = 0f;
			foreach (string line in lines) {
				float w = 0f;
				foreach (char ch in line) w += ch < 0x2E80 ? 0.5f : 1f;
				width = Mathf.Max(width, w);
			}
			return new Vector2(width, lines.Length);
		}
	}
}

public class UISprite : UIWidget {
	public string spriteName = "";
	// The sprite's inner rectangle in atlas UV space; blank art has no atlas, so a builder sets it.
	public Rect innerUV = new Rect(0f, 0f, 1f, 1f);

	// The panel that draws this sprite: the nearest UIPanel on this object or above it.
	public UIPanel panel {
		get {
			for (Transform t = transform; t != null; t = t.parent) {
				UIPanel p = t.GetComponent<UIPanel>();
				if (p != null) return p;
			}
			return null;
		}
	}

	// Snaps the position to whole pixels; blank art has no native size, so the scale is kept.
	public void MakePixelPerfect() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}

public class UISlider : MonoBehaviour {
	[SerializeField] float mValue = 1f;

	public float sliderValue {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIPanel : MonoBehaviour {
	// Clip area: x, y centre and z, w size, in the panel's local units.
	public Vector4 clipRange;
	public Vector2 clipSoftness;
}
