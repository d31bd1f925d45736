using UnityEngine;

/// <summary>
/// ロードマネージャー.
/// </summary>
public class LoadManager : MonoBehaviour {
	
	#region declaration variable
	/// <summary>
	/// フェード処理.
	/// </summary>
	public class Fade {

		/// <summary>
		/// スプライト.
		/// </summary>
		public UISprite sprite;
		
		/// <summary>
		/// 時間.
		/// </summary>
		public float time;
		
		/// <summary>
		/// 開始色.
		/// </summary>
		public Color startColor;
		
		/// <summary>
		/// 終了色.
		/// </summary>
		public Color endColor;

		/// <summary>
		/// 開始時間.
		/// </summary>
		public float startTime;
		
		/// <summary>
		/// 進行時間.
		/// </summary>
		public float progressTime;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="sprite">スプライト.</param>
		/// <param name="time">時間.</param>
		/// <param name="startColor">開始色.</param>
		/// <param name="endColor">終了色.</param>
		public Fade( UISprite sprite, float time, Color startColor, Color endColor ) {
			this.sprite = sprite;
			this.time = time;
			this.startColor = startColor;
			this.endColor = endColor;
			this.sprite.color = this.startColor;
			// The start time is taken when the fade is created, and the sprite starts at the start
			// colour.
			progressTime = Time.realtimeSinceStartup;
		}
		
		/// <summary>
		/// 更新.
		/// </summary>
		/// <returns><c>true</c> if this instance is update the specified deltaTime; otherwise, <c>false</c>.</returns>
		public bool Update() {
			// Real time is used, so the fade still runs when Time.timeScale is zero.
			sprite.color = Color.Lerp( startColor, endColor, ( Time.realtimeSinceStartup - progressTime ) / time);
			// Returns true once the set time has passed; until then the colour is lerped along the
			// way.
			if( time <= Time.realtimeSinceStartup - progressTime ) {
				return true;
			}
			
			return false;
		}
	}
	
	/// <summary>
	/// モード.
	/// </summary>
	public enum Mode {
		None = 0,
		FadeInSet,
		FadeIn,
		FinishFadeIn,
		FadeOutSet,
		FadeOut,
		FinishFadeOut,
	}
	
	/// <summary>
	/// フェード時間.
	/// </summary>
	public const float FADE_TIME = 0.5f;

	/// <summary>
	/// スプライト.
	/// </summary>
	public UISprite background;

	/// <summary>
	/// シーン.
	/// </summary>
	public SceneManager scene;

	/// <summary>
	/// モード.
	/// </summary>
	public Mode mode = Mode.FadeIn;
	
	/// <summary>
	/// フェード処理.
	/// </summary>
	public Fade fade;
	#endregion
	
	/// <summary>
	/// 更新.
	/// </summary>
	void Update() {
		switch( mode ) {
		case Mode.None:
			None();
			break;
		case Mode.FadeInSet:
			FadeInSet();
			break;
		case Mode.FadeIn:
			FadeIn();
			break;
		case Mode.FinishFadeIn:
			FinishFadeIn();
			break;
		case Mode.FadeOutSet:
			FadeOutSet();
			break;
		case Mode.FadeOut:
			FadeOut();
			break;
		case Mode.FinishFadeOut:
			FinishFadeOut();
			break;
		}
	}
	
	/// <summary>
	/// 何もしない、
	/// </summary>
	void None() {}
	
	/// <summary>
	/// フェードインセット.
	/// </summary>
	void FadeInSet() {
		background.enabled = true;
		// Fade in goes from opaque black to clear.
		fade = new Fade( background,
		                 FADE_TIME,
		                 new Color( 0, 0, 0, 1 ),
		                 new Color( 0, 0, 0, 0 ) );
		mode = Mode.FadeIn;
	}
	
	/// <summary>
	/// フェードイン処理.
	/// </summary>
	void FadeIn() {
		if( fade != null && fade.Update() ) {
			mode = Mode.FinishFadeIn;
		}
	}
	
	/// <summary>
	/// フェードイン処理終了.
	/// </summary>
	void FinishFadeIn() {
		// The overlay is hidden only after it has fully turned clear.
		background.enabled = false;
		scene.FinishFadeIn();
		mode = Mode.None;
	}
	
	/// <summary>
	/// フェードアウトセット.
	/// </summary>
	void FadeOutSet() {
		background.enabled = true;
		// Fade out goes from clear to opaque black, covering the scene swap.
		fade = new Fade( background,
		                 FADE_TIME,
		                 new Color( 0, 0, 0, 0 ),
		                 new Color( 0, 0, 0, 1 ) );
		mode = Mode.FadeOut;
	}
	
	/// <summary>
	/// フェードアウト処理.
	/// </summary>
	void FadeOut() {
		if( fade != null && fade.Update() ) {
			mode = Mode.FinishFadeOut;
		}
	}
	
	/// <summary>
	/// フェードアウト処理終了.
	/// </summary>
	void FinishFadeOut() {
		// Called every frame while in FinishFadeOut until SetScene and StartFadeIn move mode away.
		scene.FinishFadeOut();
	}

	/// <summary>
	/// フェードアウト開始.
	/// </summary>
	public void StartFadeOut() {
		mode = Mode.FadeOutSet;
	}
	
	/// <summary>
	/// フェードイン開始.
	/// </summary>
	public void StartFadeIn() {
		mode = Mode.FadeInSet;
	}
}
