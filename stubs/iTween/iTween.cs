// Stand-in for the iTween tween helper: MoveTo, ScaleTo and ValueTo as a component that goes linearly to the target, then calls oncomplete (on oncompletetarget when given).
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween on its object: local position, local scale or a value, from where it is (or "from") to
/// the target over "time" seconds after "delay" seconds.
/// </summary>
public class iTween : MonoBehaviour {

	/// <summary>
	/// What a tween changes.
	/// </summary>
	public enum Kind {
		Move,
		Scale,
		Value,
	}

	/// <summary>
	/// What this tween changes.
	/// </summary>
	public Kind kind;

	/// <summary>
	/// Settings given by the caller.
	/// </summary>
	public Hashtable args;

	/// <summary>
	/// Seconds since it was added.
	/// </summary>
	public float elapsed;

	/// <summary>
	/// Whether the delay is over and the start is taken.
	/// </summary>
	bool started;

	/// <summary>
	/// Whether it has ended or was replaced.
	/// </summary>
	bool stopped;

	/// <summary>
	/// Start and end of a move or scale.
	/// </summary>
	Vector3 fromVector, toVector;

	/// <summary>
	/// Start and end of a value.
	/// </summary>
	float fromValue, toValue;

	/// <summary>
	/// Moves the object's local position to "x", "y", "z".
	/// </summary>
	public static void MoveTo( GameObject target, Hashtable args ) {
		Launch( target, args, Kind.Move );
	}

	/// <summary>
	/// Scales the object's local scale to "x", "y", "z".
	/// </summary>
	public static void ScaleTo( GameObject target, Hashtable args ) {
		Launch( target, args, Kind.Scale );
	}

	/// <summary>
	/// Goes from "from" to "to", sending each value to "onupdate".
	/// </summary>
	public static void ValueTo( GameObject target, Hashtable args ) {
		Launch( target, args, Kind.Value );
	}

	/// <summary>
	/// A table of the given key, value pairs; an unpaired last key is ignored.
	/// </summary>
	public static Hashtable Hash( params object[] args ) {
		Hashtable table = new Hashtable();
		for( int i = 0; i + 1 < args.Length; i += 2 ) {
			table[ args[ i ] ] = args[ i + 1 ];
		}
		return table;
	}

	/// <summary>
	/// Adds the tween to the target, ending older ones of the same kind there.
	/// </summary>
	static void Launch( GameObject target, Hashtable args, Kind kind ) {
		if( target == null ) {
			return;
		}
		iTween[] olds = target.GetComponents<iTween>();
		for( int i = 0; i < olds.Length; i++ ) {
			if( olds[ i ] != null && olds[ i ].kind == kind && !olds[ i ].stopped ) {
				olds[ i ].stopped = true;
				Destroy( olds[ i ] );
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = ( args != null ) ? args : new Hashtable();
	}

	/// <summary>
	/// Advances by the frame's time.
	/// </summary>
	protected void Update() {
		if( stopped || args == null ) {
			return;
		}
		elapsed += Time.deltaTime;
		float delay = Number( "delay", 0f );
		if( elapsed < delay ) {
			return;
		}
		if( !started ) {
			started = true;
			Begin();
		}
		float time = Number( "time", 1f );
		float at = ( time > 0f ) ? System.Math.Min( 1f, ( elapsed - delay ) / time ) : 1f;
		object value = Apply( at );
		if( args.ContainsKey( "onupdate" ) ) {
			gameObject.SendMessage( ( string )args[ "onupdate" ], value, SendMessageOptions.DontRequireReceiver );
		}
		if( at >= 1f ) {
			stopped = true;
			if( args.ContainsKey( "oncomplete" ) ) {
				( args.ContainsKey( "oncompletetarget" ) ? ( GameObject )args[ "oncompletetarget" ] : gameObject ).SendMessage( ( string )args[ "oncomplete" ], null, SendMessageOptions.DontRequireReceiver );
			}
			Destroy( this );
		}
	}

	/// <summary>
	/// Takes the start and the end.
	/// </summary>
	void Begin() {
		if( kind == Kind.Value ) {
			fromValue = Number( "from", 0f );
			toValue = Number( "to", 0f );
			return;
		}
		fromVector = ( kind == Kind.Move ) ? transform.localPosition : transform.localScale;
		toVector = new Vector3( Number( "x", fromVector.x ), Number( "y", fromVector.y ), Number( "z", fromVector.z ) );
	}

	/// <summary>
	/// Sets the point between start and end; returns the value for a value tween.
	/// </summary>
	object Apply( float at ) {
		if( kind == Kind.Value ) {
			return fromValue + ( toValue - fromValue ) * at;
		}
		Vector3 now = Vector3.Lerp( fromVector, toVector, at );
		if( kind == Kind.Move ) {
			transform.localPosition = now;
		} else {
			transform.localScale = now;
		}
		return null;
	}

	/// <summary>
	/// The setting as a float (ints, floats and doubles alike), or the fallback when absent.
	/// </summary>
	float Number( string key, float fallback ) {
		if( !args.ContainsKey( key ) || args[ key ] == null ) {
			return fallback;
		}
		return System.Convert.ToSingle( args[ key ] );
	}
}
