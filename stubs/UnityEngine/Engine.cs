// Stand-in for the game engine's host loop: lifecycle messages, SendMessage, coroutines, physics, copies and end-of-frame destroys, stepped by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// What the engine does between the scripts: the host (player or test) builds objects and calls Step.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool loading;

		/// <summary>
		/// Exceptions thrown by scripts; the engine logs them and goes on.
		/// </summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		public static IEnumerable<GameObject> Objects {
			get { return objects.Where( o => !o.destroyed ).ToArray(); }
		}

		/// <summary>
		/// Builds a scene: objects made inside wake only when it ends, once every field is set.
		/// </summary>
		public static void Load( Action build ) {
			// Unlike Unity, where AddComponent on an active object calls Awake at once, components
			// added while build runs get Awake and OnEnable only after build returns.
			loading = true;
			try {
				build();
			}
			finally {
				loading = false;
			}
			foreach( GameObject o in Objects ) {
				if( o.activeInHierarchy ) {
					foreach( Component c in o.components.ToArray() ) {
						Activate( c, true );
					}
				}
			}
		}

		/// <summary>
		/// One frame: Start, Update, coroutines, physics, then the destroys asked for during the frame.
		/// </summary>
		public static void Step( float deltaTime = 1f / 30f ) {
			Time.deltaTime = deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			Time.frameCount++;

			MonoBehaviour[] behaviours = Objects.Where( o => o.activeInHierarchy ).SelectMany( o => o.GetComponents<MonoBehaviour>() ).ToArray();
			foreach( MonoBehaviour b in behaviours ) {
				if( Running( b ) && !b.started ) {
					b.started = true;
					Call( b, "Start", null );
				}
			}
			foreach( MonoBehaviour b in behaviours ) {
				if( Running( b ) && b.started ) {
					Call( b, "Update", null );
				}
			}

			// The value a coroutine yields is never read, so every routine resumes on the next
			// Step. A yielded WaitForSeconds lasts one frame here, unlike Unity, which waits out
			// the time.
			foreach( KeyValuePair<MonoBehaviour, IEnumerator> routine in coroutines.ToArray() ) {
				if( routine.Key == null || !routine.Key.gameObject.activeInHierarchy ) {
					coroutines.Remove( routine );
				} else if( !MoveNext( routine.Key, routine.Value ) ) {
					coroutines.Remove( routine );
				}
			}

			foreach( GameObject o in Objects.Where( o => o.activeInHierarchy ) ) {
				foreach( Rigidbody body in o.GetComponents<Rigidbody>() ) {
					body.Step( deltaTime );
				}
				foreach( ParticleSystem particle in o.GetComponents<ParticleSystem>() ) {
					particle.remaining -= deltaTime;
				}
			}

			while( destroyQueue.Count > 0 ) {
				Object target = destroyQueue[ 0 ];
				destroyQueue.RemoveAt( 0 );
				if( target is GameObject ) {
					DestroyTree( ( GameObject )target );
				} else if( target is Component && !( target is Transform ) && !target.destroyed ) {
					DestroyComponent( ( Component )target );
				}
			}
		}

		/// <summary>
		/// Empties the world, for the next test.
		/// </summary>
		public static void Clear() {
			// No OnDisable or OnDestroy is sent here; the objects and components are only marked
			// destroyed.
			foreach( GameObject o in objects ) {
				o.destroyed = true;
				foreach( Component c in o.components ) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			exceptions.Clear();
		}

		static bool Running( Behaviour b ) {
			return !b.destroyed && b.enabledValue && b.gameObject.activeInHierarchy;
		}

		internal static Component Attach( GameObject gameObject, Type type ) {
			Component component = ( Component )Activator.CreateInstance( type, true );
			component.gameObject = gameObject;
			gameObject.components.Add( component );
			return component;
		}

		/// <summary>
		/// Awake once, then OnEnable, when a component comes alive in an active object; OnDisable when it goes.
		/// </summary>
		internal static void Activate( Component component, bool on ) {
			if( loading || component.destroyed ) {
				return;
			}
			if( on && !component.awoken ) {
				component.awoken = true;
				Call( component, "Awake", null );
			}
			Behaviour behaviour = component as Behaviour;
			if( behaviour != null && behaviour.awoken && ( on ? behaviour.enabledValue : behaviour.enableSent ) ) {
				Enable( behaviour, on );
			}
		}

		internal static void Enable( Behaviour behaviour, bool on ) {
			if( behaviour.enableSent == on ) {
				return;
			}
			behaviour.enableSent = on;
			Call( behaviour, on ? "OnEnable" : "OnDisable", null );
		}

		internal static void ActiveChanged( GameObject gameObject, bool was ) {
			bool now = gameObject.activeInHierarchy;
			if( was != now ) {
				ActivateTree( gameObject, now );
			}
		}

		static void ActivateTree( GameObject gameObject, bool on ) {
			foreach( Component c in gameObject.components.ToArray() ) {
				Activate( c, on );
			}
			foreach( Transform child in gameObject.transform.children.ToArray() ) {
				if( child.gameObject.activeSelf ) {
					ActivateTree( child.gameObject, on );
				}
			}
		}

		static void DestroyTree( GameObject gameObject ) {
			if( gameObject.destroyed ) {
				return;
			}
			foreach( Transform child in gameObject.transform.children.ToArray() ) {
				DestroyTree( child.gameObject );
			}
			foreach( Component c in gameObject.components.ToArray() ) {
				if( !( c is Transform ) ) {
					DestroyComponent( c );
				}
			}
			if( gameObject.transform.parent != null ) {
				gameObject.transform.parent.children.Remove( gameObject.transform );
			}
			gameObject.destroyed = true;
			gameObject.transform.destroyed = true;
			objects.Remove( gameObject );
		}

		static void DestroyComponent( Component component ) {
			if( component is Behaviour && component.gameObject.activeInHierarchy ) {
				Activate( component, false );
			}
			if( component.awoken ) {
				Call( component, "OnDestroy", null );
			}
			component.destroyed = true;
			component.gameObject.components.Remove( component );
		}

		internal static void StartCoroutine( MonoBehaviour owner, IEnumerator routine ) {
			if( MoveNext( owner, routine ) ) {
				coroutines.Add( new KeyValuePair<MonoBehaviour, IEnumerator>( owner, routine ) );
			}
		}

		static bool MoveNext( MonoBehaviour owner, IEnumerator routine ) {
			try {
				return routine.MoveNext();
			}
			catch( Exception e ) {
				Report( e );
				return false;
			}
		}

		/// <summary>
		/// SendMessage: every component of an active object with a method of that name gets it.
		/// </summary>
		internal static void Send( GameObject gameObject, string methodName, object value, SendMessageOptions options ) {
			if( gameObject == null || !gameObject.activeInHierarchy ) {
				return;
			}
			bool received = false;
			foreach( Component c in gameObject.components.ToArray() ) {
				if( !c.destroyed && !( c is Transform ) ) {
					received |= Call( c, methodName, value );
				}
			}
			if( !received && options == SendMessageOptions.RequireReceiver ) {
				Debug.LogError( "SendMessage " + methodName + " has no receiver!" );
			}
		}

		/// <summary>
		/// Calls a method by name, private and inherited ones included, most derived first. A method
		/// without a parameter is called even when a value is sent; a number is converted to the parameter's type.
		/// </summary>
		static bool Call( Component target, string methodName, object value ) {
			MethodInfo method = Find( target.GetType(), methodName, value != null );
			if( method == null ) {
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = new object[ parameters.Length ];
			if( parameters.Length == 1 ) {
				arguments[ 0 ] = Convert( value, parameters[ 0 ].ParameterType );
			}
			try {
				object result = method.Invoke( target, arguments );
				if( result is IEnumerator && target is MonoBehaviour ) {
					StartCoroutine( ( MonoBehaviour )target, ( IEnumerator )result );
				}
			}
			catch( TargetInvocationException e ) {
				Report( e.InnerException );
			}
			return true;
		}

		static MethodInfo Find( Type type, string methodName, bool withValue ) {
			string key = type.FullName + ":" + methodName + ":" + withValue;
			MethodInfo[] found;
			if( !methods.TryGetValue( key, out found ) ) {
				List<MethodInfo> list = new List<MethodInfo>();
				for( Type t = type; t != null && t != typeof( Object ); t = t.BaseType ) {
					list.AddRange( t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
						.Where( m => m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethod )
						.OrderBy( m => m.GetParameters().Length == ( withValue ? 1 : 0 ) ? 0 : 1 ) );
				}
				found = list.Take( 1 ).ToArray();
				methods[ key ] = found;
			}
			return found.FirstOrDefault();
		}

		static object Convert( object value, Type type ) {
			if( value == null || type.IsInstanceOfType( value ) ) {
				return value == null && type.IsValueType ? Activator.CreateInstance( type ) : value;
			}
			if( value is IConvertible && type.IsPrimitive ) {
				return System.Convert.ChangeType( value, type );
			}
			return type.IsValueType ? Activator.CreateInstance( type ) : null;
		}

		static void Report( Exception e ) {
			exceptions.Add( e );
			Debug.Write( e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception );
		}

		/// <summary>
		/// Copies the hierarchy and its components' fields; a field pointing into the copied hierarchy
		/// points into the copy.
		/// </summary>
		internal static Object Instantiate( Object original ) {
			GameObject source = original is Component ? ( ( Component )original ).gameObject : ( GameObject )original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyTree( source, map );
			foreach( KeyValuePair<Object, Object> pair in map.ToArray() ) {
				if( pair.Key is Component && !( pair.Key is Transform ) ) {
					CopyFields( pair.Key, pair.Value, pair.Key.GetType(), map );
				}
			}
			loading = wasLoading;
			if( copy.activeInHierarchy ) {
				ActivateTree( copy, true );
			}
			return map[ original ];
		}

		static GameObject CopyTree( GameObject source, Dictionary<Object, Object> map ) {
			// Every copied object, children included, gets "(Clone)" added to its name; Unity adds
			// it only to the root of the copy.
			GameObject copy = new GameObject( source.name + "(Clone)" );
			copy.activeSelfValue = source.activeSelfValue;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			map[ source ] = copy;
			map[ source.transform ] = copy.transform;
			foreach( Component c in source.components ) {
				if( !( c is Transform ) && !c.destroyed ) {
					Component made = Attach( copy, c.GetType() );
					if( c is Behaviour ) {
						( ( Behaviour )made ).enabledValue = ( ( Behaviour )c ).enabledValue;
					}
					map[ c ] = made;
				}
			}
			foreach( Transform child in source.transform.children ) {
				CopyTree( child.gameObject, map ).transform.parent = copy.transform;
			}
			return copy;
		}

		static void CopyFields( object source, object copy, Type type, Dictionary<Object, Object> map ) {
			for( Type t = type; t != typeof( MonoBehaviour ) && t != typeof( Behaviour ) && t != typeof( Component ); t = t.BaseType ) {
				// Every writable instance field is copied, private non-serialized ones included,
				// and objects of plain classes end up shared by reference. Unity's Instantiate
				// copies only serialized fields and makes new instances of serializable classes.
				foreach( FieldInfo field in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if( !field.IsInitOnly ) {
						field.SetValue( copy, Remap( field.GetValue( source ), map ) );
					}
				}
			}
		}

		static object Remap( object value, Dictionary<Object, Object> map ) {
			Object found;
			if( value is Object && map.TryGetValue( ( Object )value, out found ) ) {
				return found;
			}
			if( value is Array ) {
				Array array = ( Array )( ( Array )value ).Clone();
				for( int i = 0; i < array.Length; i++ ) {
					array.SetValue( Remap( array.GetValue( i ), map ), i );
				}
				return array;
			}
			if( value is IList && value.GetType().IsGenericType ) {
				IList list = ( IList )Activator.CreateInstance( value.GetType() );
				foreach( object item in ( IList )value ) {
					list.Add( Remap( item, map ) );
				}
				return list;
			}
			return value;
		}
	}
}
