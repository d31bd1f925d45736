// Stand-in for the UI toolkit's NGUITools: Broadcast to every active object and an inclusive RandomRange.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI helpers.
/// </summary>
public static class NGUITools {

	/// <summary>
	/// Sends a message to every active object; objects without the method are skipped.
	/// </summary>
	public static void Broadcast( string funcName ) {
		List<GameObject> objects = new List<GameObject>( Engine.Objects );
		for( int i = 0; i < objects.Count; i++ ) {
			if( objects[ i ] != null && objects[ i ].activeInHierarchy ) {
				objects[ i ].SendMessage( funcName, null, SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	/// <summary>
	/// A random number from min to max, both included.
	/// </summary>
	public static int RandomRange( int min, int max ) {
		if( min >= max ) {
			return min;
		}
		return Random.Range( min, max + 1 );
	}
}
