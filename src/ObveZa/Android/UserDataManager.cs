// Stands in for the device's user data: there is no device here, so the fixed values of Test are given.
namespace ObveZa.Android {
	/// <summary>
	/// Device id and country of the player.
	/// </summary>
	public static class UserDataManager {
		public static string GetDeviceID() {
			return Test.DEVICE_ID;
		}

		public static string GetCountry() {
			return Test.COUNTRY;
		}
	}
}
