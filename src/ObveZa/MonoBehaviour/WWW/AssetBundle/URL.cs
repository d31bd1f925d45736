/*
 * Base service address and the user status update path appended to it.
 */
using UnityEngine;

namespace ObveZa.MonoBehaviour.WWW.AssetBundle {
	public static class URL {
		public const string Main = "http://203.0.113.10:8080/eggweb/rest";
		public static readonly string UpdateUserStatus = Main + "/user/updateUserStatus";
	}
}
