/*
 * Saves any object as JSON text under a PlayerPrefs key and reads it back into a requested class
 * type.
 */
using UnityEngine;
using JsonFx.Json;

public class PlayerPrefsUtility : MonoBehaviour {
	
	#region declaration
	public class Key {
		public const string Name = "Name";
		public const string LocalScore = "LocalScore";
	}
	
	public class Data {
		public string tag;
		public string value;
		
		public Data( string tag, string value ) {
			this.tag = tag;
			this.value = value;
		}
	}
	#endregion

	/// <summary>
	/// Returns false without writing when the key is empty, the object is null or serialization
	/// yields no text.
	/// </summary>
	public static bool Save( string key, object obj ) {
		if( string.IsNullOrEmpty( key ) ) {
			return false;
		}
		
		if( obj == null ) {
			return false;
		}
		
		string json = JsonWriter.Serialize( obj );
		if( string.IsNullOrEmpty( json ) ) {
			return false;
		}
		
		PlayerPrefs.SetString( key, json );
		return true;
	}

	public static T Load<T>( string key ) where T : class {
		string json = PlayerPrefs.GetString( key, string.Empty );
		// A missing key yields the empty default, so Load returns null instead of deserializing.
		if( string.IsNullOrEmpty( json ) ) {
			return null;
		}

		return JsonReader.Deserialize<T>( json );
	}
}
