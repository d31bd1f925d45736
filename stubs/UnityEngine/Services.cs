// Stand-in for the game engine's services: Time, Debug, Application, Input, Screen, SystemInfo, Profiler, PlayerPrefs, enums and attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver,
	}

	public enum LogType {
		Error,
		Assert,
		Warning,
		Log,
		Exception,
	}

	public enum RuntimePlatform {
		Android,
	}

	public enum KeyCode {
		None,
		Escape,
		Home,
		Menu,
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu( string menuName ) {
		}
	}

	/// <summary>
	/// Advances as the host steps frames.
	/// </summary>
	public static class Time {
		public static float deltaTime;
		public static float realtimeSinceStartup;
		public static int frameCount;
	}

	public static class Debug {
		public static void Log( object message ) {
			Write( message, string.Empty, LogType.Log );
		}

		public static void LogWarning( object message ) {
			Write( message, string.Empty, LogType.Warning );
		}

		public static void LogError( object message ) {
			Write( message, string.Empty, LogType.Error );
		}

		internal static void Write( object message, string stackTrace, LogType type ) {
			if( Application.logCallback != null ) {
				Application.logCallback( message == null ? "Null" : message.ToString(), stackTrace, type );
			}
		}
	}

	public static class Application {
		public delegate void LogCallback( string condition, string stackTrace, LogType type );

		internal static LogCallback logCallback;

		/// <summary>
		/// There is no browser here: the URLs asked for are kept, for the host to show.
		/// </summary>
		public static readonly List<string> openedUrls = new List<string>();

		/// <summary>
		/// Set by Quit; the host ends then.
		/// </summary>
		public static bool isQuitting;

		/// <summary>
		/// The game's platform.
		/// </summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		public static void RegisterLogCallback( LogCallback handler ) {
			logCallback = handler;
		}

		public static void OpenURL( string url ) {
			Debug.Log( "OpenURL : " + url );
			openedUrls.Add( url );
		}

		public static void Quit() {
			isQuitting = true;
		}
	}

	/// <summary>
	/// The keys the host holds.
	/// </summary>
	public static class Input {
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey( KeyCode key ) {
			return held.Contains( key );
		}
	}

	public static class Screen {
		public static int width = 480;
		public static int height = 800;
	}

	public static class SystemInfo {
		public static int systemMemorySize {
			get { return ( int )( GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576 ); }
		}
	}

	public static class Profiler {
		public static long usedHeapSize {
			get { return GC.GetTotalMemory( false ); }
		}
	}

	/// <summary>
	/// Kept in memory, and in the file the host names (none for tests).
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/// <summary>
		/// For the host: keeps the values in this file, read now and written on each change.
		/// </summary>
		public static void Load( string path ) {
			file = path;
			values = File.Exists( path ) ? JsonFx.Json.JsonReader.Deserialize<Dictionary<string, string>>( File.ReadAllText( path ) ) : new Dictionary<string, string>();
		}

		public static string GetString( string key, string defaultValue ) {
			string value;
			return values.TryGetValue( key, out value ) ? value : defaultValue;
		}

		public static void SetString( string key, string value ) {
			values[ key ] = value;
			if( file != null ) {
				File.WriteAllText( file, JsonFx.Json.JsonWriter.Serialize( values ) );
			}
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}
}
