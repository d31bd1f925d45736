// Stand-in for the game engine's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform: the scene tree the scripts run in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Base of everything in the scene. A destroyed object equals null, as in the engine.
	/// </summary>
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==( Object a, Object b ) {
			bool aNull = ( object )a == null || a.destroyed;
			bool bNull = ( object )b == null || b.destroyed;
			if( aNull || bNull ) {
				return aNull && bNull;
			}
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b ) {
			return !( a == b );
		}

		public static implicit operator bool( Object o ) {
			return o != null;
		}

		/// <summary>
		/// Destroys at the end of the frame.
		/// </summary>
		public static void Destroy( Object obj ) {
			if( obj != null ) {
				Engine.destroyQueue.Add( obj );
			}
		}

		public static Object Instantiate( Object original ) {
			return Engine.Instantiate( original );
		}

		public static T Instantiate<T>( T original ) where T : Object {
			return ( T )Engine.Instantiate( original );
		}

		/// <summary>
		/// There is one scene here, so nothing is unloaded.
		/// </summary>
		public static void DontDestroyOnLoad( Object target ) {
		}
	}

	/// <summary>
	/// An object of the scene tree holding components.
	/// </summary>
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		public Transform transform { get; private set; }

		public override string name { get; set; }

		public GameObject() : this( "New Game Object" ) {
		}

		public GameObject( string name ) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add( transform );
			Engine.objects.Add( this );
		}

		public bool activeSelf {
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelfValue && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		public void SetActive( bool value ) {
			if( activeSelfValue == value ) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActiveChanged( this, was );
		}

		public T AddComponent<T>() where T : Component {
			return ( T )AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type type ) {
			Component component = Engine.Attach( this, type );
			if( activeInHierarchy ) {
				Engine.Activate( component, true );
			}
			return component;
		}

		public T GetComponent<T>() {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.Where( c => !c.destroyed ).OfType<T>().ToArray();
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public ParticleSystem particleSystem {
			get { return GetComponent<ParticleSystem>(); }
		}

		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) {
			Engine.Send( this, methodName, value, options );
		}

		/// <summary>
		/// Finds an active object by name, or by a path from a root object ("Debug/Text").
		/// </summary>
		public static GameObject Find( string name ) {
			string[] path = name.Split( '/' );
			foreach( GameObject root in Engine.objects.ToArray() ) {
				if( !root.activeInHierarchy || root.name != path[ 0 ] || ( path.Length > 1 && root.transform.parent != null ) ) {
					continue;
				}
				Transform found = root.transform;
				for( int i = 1; i < path.Length && found != null; i++ ) {
					found = found.children.FirstOrDefault( c => c.gameObject.activeInHierarchy && c.gameObject.name == path[ i ] );
				}
				if( found != null ) {
					return found.gameObject;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object {
		internal bool awoken;
		internal bool started;
		internal bool enableSent;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Rigidbody rigidbody {
			get { return gameObject.rigidbody; }
		}

		public ParticleSystem particleSystem {
			get { return gameObject.particleSystem; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) {
			gameObject.SendMessage( methodName, value, options );
		}
	}

	/// <summary>
	/// A component that can be switched on and off.
	/// </summary>
	public class Behaviour : Component {
		internal bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				if( enabledValue == value ) {
					return;
				}
				enabledValue = value;
				if( awoken && gameObject.activeInHierarchy ) {
					Engine.Enable( this, value );
				}
			}
		}
	}

	public class Coroutine {
	}

	/// <summary>
	/// A script. Its messages (Awake, Start, Update, ...) are found by name.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine( IEnumerator routine ) {
			Engine.StartCoroutine( this, routine );
			return new Coroutine();
		}
	}

	/// <summary>
	/// Position, scale and place in the tree. Rotation is only kept, not applied.
	/// </summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>
		/// Setting it keeps the local position and scale.
		/// </summary>
		public Transform parent {
			get { return parentValue; }
			set {
				bool was = gameObject.activeInHierarchy;
				if( parentValue != null ) {
					parentValue.children.Remove( this );
				}
				parentValue = value;
				if( value != null ) {
					value.children.Add( this );
				}
				Engine.ActiveChanged( gameObject, was );
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild( int index ) {
			return children[ index ];
		}

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale( parent.lossyScale, localScale ); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Vector3.Scale( parent.lossyScale, localPosition ); }
			set {
				if( parent == null ) {
					localPosition = value;
					return;
				}
				Vector3 scale = parent.lossyScale;
				Vector3 offset = value - parent.position;
				localPosition = new Vector3( Divide( offset.x, scale.x ), Divide( offset.y, scale.y ), Divide( offset.z, scale.z ) );
			}
		}

		static float Divide( float value, float scale ) {
			return scale == 0 ? 0 : value / scale;
		}
	}
}
