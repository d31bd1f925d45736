/*
 * Switches between scene root objects, with a loader fade around each switch. Start hides every
 * listed object under this transform and requests the configured scene, or develop.scene in
 * develop mode, each defaulting to Title. SceneChange records the target and starts the
 * LoadManager fade-out. LoadManager then calls FinishFadeOut, which activates the matching object
 * and starts the fade-in, and FinishFadeIn hides the loader.
 */
using UnityEngine;

/// <summary>
/// シーンマネージャー.
/// </summary>
public class SceneManager : MonoBehaviour {

	/// <summary>
	/// 開発.
	/// </summary>
	[System.Serializable]
	public class Develop {
		public bool isDevelop;
		public Scene scene;

		public Develop( bool isDevelop, Scene scene ) {
			this.isDevelop = isDevelop;
			this.scene = scene;
		}
	}

	/// <summary>
	/// シーンオブジェクト.
	/// </summary>
	[System.Serializable]
	public class SceneObject {
		public Scene scene;
		public GameObject gameObject;
		
		public SceneObject( GameObject gameObject, Scene scene ) {
			this.gameObject = gameObject;
			this.scene = scene;
		}
		
		/// <summary>
		/// シーン切り替え.
		/// </summary>
		/// <returns>ゲームオブジェクト.</returns>
		/// <param name="scene">シーン.</param>
		public GameObject IsChange( Scene scene ) {
			// Returns the object only for its own scene, so SetScene can take the first match.
			if( this.scene != scene ) {
				return null;
			}
			
			return gameObject;
		}
	}

	/// <summary>
	/// シーン名.
	/// </summary>
	[System.Serializable]
	public enum Scene {
		None = 0,
		Main,
		Title,
		Game, 
		Ranking, 
	}

	/// <summary>
	/// 開発モード.
	/// </summary>
	public Develop develop;

	/// <summary>
	/// シーンオブジェクト.
	/// </summary>
	public SceneObject[] sceneObject;
	
	/// <summary>
	/// 現在のシーン.
	/// </summary>
	public Scene scene = Scene.None;
	
	/// <summary>
	/// 初期化シーン.
	/// </summary>
	public const Scene INIT_SCENE = Scene.Title;
	
	/// <summary>
	/// ロード.
	/// </summary>
	public LoadManager load;
	
	/// <summary>
	/// カレント.
	/// </summary>
	GameObject current;
	
	/// <summary>
	/// ゲームマネージャー.
	/// </summary>
	void Awake() {
		// Publishes this manager through Global.scene for code that holds no reference to it.
		Global.scene = gameObject.GetComponent<SceneManager>();
	}
	
	/// <summary>
	/// スタート.
	/// </summary>
	void Start() {
		InitSceneObject();
	}
	
	/// <summary>
	/// シーンオブジェクトの初期化.
	/// </summary>
	void InitSceneObject() {
		if( sceneObject == null ) { return; }


		//--------------------
		// シーンのオブジェクトを透明化させておく.
		//--------------------
		for( int i = 0; i < sceneObject.Length; i++ ) {
			if( sceneObject[ i ] != null ) {
				sceneObject[ i ].gameObject.transform.parent = this.transform;
				sceneObject[ i ].gameObject.SetActive( false );
			}
		}
		
		// When develop is null neither branch runs, and no scene starts.
		if( develop != null && develop.isDevelop == false ) {
			if( scene == Scene.None ) {
				scene = INIT_SCENE;
			}
			SceneChange( scene );
		} else if ( develop != null && develop.isDevelop == true ) {
			if( develop.scene == Scene.None ) {
				develop.scene = INIT_SCENE;
			}
			SceneChange( develop.scene );
		}
	}
	
	/// <summary>
	/// シーン切り替え.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void SceneChange( Scene scene ) {
		// Without a loader the request is dropped, and scene stays unchanged.
		if( load == null ) { return; }
		load.gameObject.SetActive( true );
		load.StartFadeOut();
		
		//--------------------
		// 指定されたシーンへ.
		//--------------------
		this.scene = scene;
	}
	
	/// <summary>
	/// シーンのセット.
	/// ロード側に持ってくるアレ.
	/// </summary>
	void SetScene() {
		if( sceneObject == null ) { return; }
		
		for( int i = 0; i < sceneObject.Length; i++ ) {
			if( sceneObject[ i ] != null ) {
				GameObject gameObject = sceneObject[ i ].IsChange( scene );
				if( gameObject != null ) {
					ChangeSceneObject( gameObject );
					scene = sceneObject[ i ].scene;
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// シーンオブジェクトの切り替え.
	/// </summary>
	/// <param name="gameObject">ゲームオブジェクト.</param>
	void ChangeSceneObject( GameObject gameObject ) {
		// The previous object is parked under this manager, scaled to zero and deactivated, while
		// the new one moves to the hierarchy root at full scale.
		if( current != null ) {
			current.transform.parent = transform;
			current.transform.localScale = Vector3.zero;
			current.SetActive( false );
		}
		gameObject.transform.parent = null;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive( true );
		current = gameObject;
	}

	/// <summary>
	/// フェードイン処理終了.
	/// </summary>
	public void FinishFadeIn() {
		load.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// フェードアウト処理終了.
	/// </summary>
	public void FinishFadeOut() {
		// SetScene must run before the fade-in starts, so the new object is already active while
		// the black cover fades from opaque to clear.
		SetScene();
		load.StartFadeIn();
	}
}
