namespace ObveZa.MonoBehaviour.Singleton {
	/// <summary>
	/// Base of components that live once across scenes: Instance is the first live one, and a
	/// later one destroys its own object in Awake.
	/// </summary>
	public class DontDestroySingleton<T> : UnityEngine.MonoBehaviour where T : UnityEngine.MonoBehaviour {
		private static T instance = null;

		public static T Instance {
			get {
				return instance;
			}
		}

		protected void Awake() {
			if(instance != null && instance != this) {
				Destroy(gameObject);
				return;
			}

			instance = this as T;
			DontDestroyOnLoad(gameObject);
		}
	}
}
