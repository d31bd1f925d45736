/*
 * Provides the same fifteen key constants as the other two Post classes, so changing a value here
 * alone makes them diverge.
 */
namespace ObveZa.MonoBehaviour.WWW.Json {
	/// <summary>
	/// Each Pascal-case name maps word for word to its underscore-split value, e.g. CountryCode
	/// becomes country_code.
	/// </summary>
	public static class Post {
		public const string UserPass						= "user_pass";
		public const string DeviceId						= "device_id";
		public const string CountryCode 					= "country_code";
		public const string UserName						= "user_name";
		public const string IconId							= "icon_id";
		public const string UserLevel						= "user_level";
		public const string UserState01						= "user_state01";
		public const string UserState02						= "user_state02";
		public const string UserState03						= "user_state03";
		public const string UserState04						= "user_state04";
		public const string UserState05						= "user_state05";
		public const string AppVer							= "app_ver";
		public const string Model 							= "model";
		public const string ResisteredId					= "resistered_id";
		public const string Comment							= "comment";
	}
}
