/*
 * Holds fixed device id and country code string constants in a plain class that is not a
 * component.
 */
using UnityEngine;

public class Test {
	
	#region declaration variable
	public const string DEVICE_ID = "123456";
	public const string COUNTRY = "JP";
	#endregion
}
