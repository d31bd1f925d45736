// Stand-in for the UI toolkit's widgets (UIWidget, UILabel, UISprite): colour, text and sprite name kept as state; nothing is drawn here.
using UnityEngine;

/// <summary>
/// A UI element with a colour and a texture.
/// </summary>
public class UIWidget : MonoBehaviour {

	/// <summary>
	/// Colour the widget is tinted with.
	/// </summary>
	public Color color = Color.white;

	/// <summary>
	/// Blank texture handed out while no art exists.
	/// </summary>
	Texture placeholder;

	/// <summary>
	/// Alpha of the colour.
	/// </summary>
	public float alpha {
		get { return color.a; }
		set { color = new Color( color.r, color.g, color.b, value ); }
	}

	/// <summary>
	/// Texture the widget draws with: a blank placeholder here.
	/// </summary>
	public virtual Texture mainTexture {
		get {
			if( placeholder == null ) {
				placeholder = new Texture();
			}
			return placeholder;
		}
	}
}

/// <summary>
/// A widget showing a text.
/// </summary>
public class UILabel : UIWidget {

	/// <summary>
	/// Text shown.
	/// </summary>
	public string text = string.Empty;
}

/// <summary>
/// A widget showing one sprite of an atlas.
/// </summary>
public class UISprite : UIWidget {

	/// <summary>
	/// Name of the sprite in the atlas.
	/// </summary>
	public string spriteName = string.Empty;

	/// <summary>
	/// The sprite's region of the atlas texture, in 0..1 units: the whole texture, since no atlas exists.
	/// </summary>
	public Rect outerUV = new Rect( 0f, 0f, 1f, 1f );
}
