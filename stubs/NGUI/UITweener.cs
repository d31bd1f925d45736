// Stand-in for the UI toolkit's tweens (UITweener, TweenColor, TweenPosition, TweenScale): play from `from` to `to` while enabled, then call the receiver.
using UnityEngine;

/// <summary>
/// A tween that plays while enabled, turns itself off at the end and tells its receiver.
/// </summary>
public abstract class UITweener : MonoBehaviour {

	/// <summary>
	/// Seconds from start to end; 0 jumps to the end.
	/// </summary>
	public float duration = 1f;

	/// <summary>
	/// Object told when the tween ends.
	/// </summary>
	public GameObject eventReceiver;

	/// <summary>
	/// Method name sent to eventReceiver when the tween ends.
	/// </summary>
	public string callWhenFinished;

	/// <summary>
	/// How far the tween has played, 0 to 1.
	/// </summary>
	public float factor;

	/// <summary>
	/// Advances the tween by the frame's time.
	/// </summary>
	protected void Update() {
		float step = ( duration > 0f ) ? Time.deltaTime / duration : 1f;
		factor = System.Math.Min( 1f, factor + step );
		Sample( factor );
		if( factor >= 1f ) {
			enabled = false;
			if( eventReceiver != null && !string.IsNullOrEmpty( callWhenFinished ) ) {
				eventReceiver.SendMessage( callWhenFinished, this, SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	/// <summary>
	/// Puts the tween back to its start.
	/// </summary>
	public void Reset() {
		factor = 0f;
		Sample( 0f );
	}

	/// <summary>
	/// Applies the value at the given point, 0 to 1.
	/// </summary>
	protected abstract void Sample( float at );
}

/// <summary>
/// Tweens the colour of the widget on its object.
/// </summary>
public class TweenColor : UITweener {

	/// <summary>
	/// Colour at the start.
	/// </summary>
	public Color from = Color.white;

	/// <summary>
	/// Colour at the end.
	/// </summary>
	public Color to = Color.white;

	/// <summary>
	/// Applies the value at the given point.
	/// </summary>
	protected override void Sample( float at ) {
		UIWidget widget = GetComponent<UIWidget>();
		if( widget != null ) {
			widget.color = Color.Lerp( from, to, at );
		}
	}
}

/// <summary>
/// Tweens the local position of its object.
/// </summary>
public class TweenPosition : UITweener {

	/// <summary>
	/// Local position at the start.
	/// </summary>
	public Vector3 from;

	/// <summary>
	/// Local position at the end.
	/// </summary>
	public Vector3 to;

	/// <summary>
	/// Applies the value at the given point.
	/// </summary>
	protected override void Sample( float at ) {
		transform.localPosition = Vector3.Lerp( from, to, at );
	}
}

/// <summary>
/// Tweens the local scale of its object.
/// </summary>
public class TweenScale : UITweener {

	/// <summary>
	/// Local scale at the start.
	/// </summary>
	public Vector3 from = Vector3.one;

	/// <summary>
	/// Local scale at the end.
	/// </summary>
	public Vector3 to = Vector3.one;

	/// <summary>
	/// Applies the value at the given point.
	/// </summary>
	protected override void Sample( float at ) {
		transform.localScale = Vector3.Lerp( from, to, at );
	}
}
