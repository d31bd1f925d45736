/*
 * Builds in code the object tree that the game's scenes hold, then keeps the key components in
 * fields for the player and the tests. Build runs inside Engine.Load, so no script wakes until
 * every field below has been wired. The Title, Game and Ranking scenes are built inactive, and
 * SceneManager decides which one shows. Click, Tap and Type inject input the way the UI toolkit
 * would. Wait and Settle advance the static engine world a frame at a time, and Settle stops once
 * Busy reports nothing in motion for three frames in a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.AssetBundle;
using ObveZa.MonoBehaviour.WWW.Get;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// The engine's part: builds the objects the game's scenes hold, wires the scripts' fields and
/// steps frames. The player and the tests both run the game through it.
/// </summary>
public class Scenes {
	/// <summary>
	/// Pixel size of the UI root (2 / its 800 pixels high), so gravity moves the blocks as on the device.
	/// </summary>
	public const float PIXEL = 2f / 800f;

	/// <summary>
	/// All set by Build while the constructor runs; Screen and the helpers below read them.
	/// </summary>
	public SceneManager sceneManager;
	public LoadManager load;
	public GameManager game;
	public Field field;
	public Effect effect;
	public RankingManager ranking;
	public LeadApplication lead;
	public ObveZa.More.Icon.Manager icon;
	public UIRoot root;
	public GUIText debugText;
	/// <summary>
	/// The effect level shown while the last Settle's frames ran; null when none was.
	/// </summary>
	public string effectShown;

	/// <summary>
	/// Builds Main, the UI root, the scene manager and the Title, Game and Ranking scenes.
	/// </summary>
	public Scenes() {
		// Engine.Load delays Awake and OnEnable until Build returns, so the scripts see every
		// reference set below.
		Engine.Load( Build );
	}

	void Build() {
		new GameObject( "Main" ).AddComponent<MainManager>();
		new GameObject( "WWWGetManager" ).AddComponent<WWWGetManager>();
		new GameObject( "JsonManager" ).AddComponent<JsonManager>();
		new GameObject( "AssetBundleManager" ).AddComponent<AssetBundleManager>();

		GameObject debug = new GameObject( "Debug" );
		debug.AddComponent<ScreenDebug>();
		// Screen prints this text under "-- debug --" whenever it is not null.
		debugText = Child( debug, "Text" ).AddComponent<GUIText>();

		GameObject uiRoot = new GameObject( "UI Root" );
		root = uiRoot.AddComponent<UIRoot>();
		uiRoot.AddComponent<NGUIUtilScalableUIRoot>();

		GameObject manager = Child( uiRoot, "SceneManager" );
		sceneManager = manager.AddComponent<SceneManager>();
		sceneManager.develop = new SceneManager.Develop( false, SceneManager.Scene.None );
		// Each scene root is paired with its Scene value; every Build* method leaves its root
		// inactive, so its scripts wake only when SceneManager activates it.
		sceneManager.sceneObject = new SceneManager.SceneObject[] {
			new SceneManager.SceneObject( BuildTitle( manager ), SceneManager.Scene.Title ),
			new SceneManager.SceneObject( BuildGame( manager ), SceneManager.Scene.Game ),
			new SceneManager.SceneObject( BuildRanking( manager ), SceneManager.Scene.Ranking ),
		};

		// Load and SceneManager refer to each other, and both references are set before Load wakes
		// any script.
		load = Child( uiRoot, "Load" ).AddComponent<LoadManager>();
		load.background = Child( load.gameObject, "Fade" ).AddComponent<UISprite>();
		load.scene = sceneManager;
		sceneManager.load = load;
	}

	GameObject BuildTitle( GameObject parent ) {
		GameObject title = Child( parent, "TitleScene" );
		title.SetActive( false );
		// Play also carries AnalyticsManager. Click sends OnClick to every component of the
		// object, so the analytics script receives the click as well as the scene change.
		GameObject play = Button( title, "Play", SceneManager.Scene.Game, null );
		play.AddComponent<AnalyticsManager>();
		Button( title, "Ranking", SceneManager.Scene.Ranking, null );
		Child( title, "More" ).AddComponent<MoreButton>();

		GameObject more = Child( title, "Icon" );
		more.AddComponent<MeshRenderer>();
		icon = more.AddComponent<ObveZa.More.Icon.Manager>();
		// A fresh Texture object serves as the default icon.
		icon.defaultIcon = new Texture();

		lead = Child( title, "LeadApplication" ).AddComponent<LeadApplication>();
		TitleManager titleManager = Child( title, "TitleManager" ).AddComponent<TitleManager>();
		titleManager.aster = Child( titleManager.gameObject, "Aster" ).AddComponent<ObveZa.Android.Ad.AsterManager>();
		return title;
	}

	GameObject BuildGame( GameObject parent ) {
		GameObject scene = Child( parent, "GameScene" );
		scene.SetActive( false );
		// game must exist before Template runs, because each block template's touch relay targets
		// game.gameObject.
		game = Child( scene, "GameManager" ).AddComponent<GameManager>();
		game.score = Label( scene, "Score", "0" );
		game.touch = Child( scene, "Touch" );

		GameObject blocks = Child( scene, "Blocks" );
		// The Blocks scale makes one pixel of block position 1/400 unit. The Field's 1280 scale
		// then comes to 1280 × 2/800 = 3.2 units relative to the Blocks' parent.
		blocks.transform.localScale = new Vector3( PIXEL, PIXEL, PIXEL );
		field = Child( blocks, "Field" ).AddComponent<Field>();
		field.transform.localScale = new Vector3( 1280, 1280, 1 );
		field.parent = blocks;
		Block.Type[] types = { Block.Type.Diamond, Block.Type.Heart, Block.Type.Circle, Block.Type.Square, Block.Type.Star };
		// One template per type, in the order Diamond, Heart, Circle, Square, Star, so
		// blockMaterial[0] is the Diamond template.
		field.blockMaterial = types.Select( type => Template( field.gameObject, type ) ).ToArray();
		game.field = field;

		effect = Child( scene, "Effect" ).AddComponent<Effect>();
		// The effect is scaled to zero, so Shown always hides it; Screen reports it through
		// effectShown instead.
		effect.transform.localScale = Vector3.zero;
		effect.sprite = Child( effect.gameObject, "EffectSprite" ).AddComponent<UISprite>();
		// Settle records the sprite name only while alpha is above 0, which is only while the
		// color tween is running.
		effect.sprite.alpha = 0;
		// Every tween is built disabled. Busy treats any enabled tweener as motion, so a tween the
		// game starts keeps Settle stepping until it finishes.
		effect.color = Tween<TweenColor>( effect.sprite.gameObject, 1f, null, null );
		effect.color.from = Color.white;
		effect.color.to = new Color( 1, 1, 1, 0 );
		effect.effectLevel = new List<Effect.EffectLevel> {
			new Effect.EffectLevel() { combo = 2, spriteName = "combo_good" },
			new Effect.EffectLevel() { combo = 5, spriteName = "combo_great" },
			new Effect.EffectLevel() { combo = 10, spriteName = "combo_excellent" },
		};
		game.effect = effect;

		UILabel gameOver = Label( scene, "GameOver", "Game Over" );
		// When the fade-in ends, the tween calls FinishGameOver on the GameManager object.
		game.gameOver = Tween<TweenColor>( gameOver.gameObject, 1f, game.gameObject, "FinishGameOver" );
		game.gameOver.from = new Color( 1, 1, 1, 0 );
		game.gameOver.to = Color.white;

		UILabel clear = Label( scene, "Clear", "Clear!" );
		game.clear = Tween<TweenPosition>( clear.gameObject, 1f, game.gameObject, "FinishClear" );
		// The Clear label slides from y 1200 down to 0 over one second, then FinishClear is called
		// on the GameManager.
		game.clear.from = new Vector3( 0, 1200, 0 );
		game.clear.to = Vector3.zero;

		GameObject mask = Child( scene, "Mask" );
		mask.AddComponent<UISprite>();
		// The Mask fades from transparent to half-opaque black over half a second, with no
		// callback.
		game.masck = Tween<TweenColor>( mask, 0.5f, null, null );
		game.masck.from = new Color( 0, 0, 0, 0 );
		game.masck.to = new Color( 0, 0, 0, 0.5f );

		GameObject window = Child( scene, "Window" );
		game.window = Tween<TweenScale>( window, 0.5f, game.gameObject, "OpenWindow" );
		game.window.from = Vector3.zero;
		game.window.to = Vector3.one;
		// The window starts scaled to zero, so Shown hides its Result and score labels until the
		// scale tween opens it. The tween then calls OpenWindow.
		window.transform.localScale = Vector3.zero;
		Label( window, "Result", "Result" );
		game.windowScore = Label( window, "WindowScore", string.Empty );

		Button( scene, "Undo", SceneManager.Scene.None, game.gameObject );
		Button( scene, "Title", SceneManager.Scene.Title, null );
		GameObject aster = Child( scene, "Aster" );
		aster.AddComponent<ObveZa.Android.Ad.AsterManager>();
		// Built inactive and handed to GameManager in a list.
		aster.SetActive( false );
		game.aster = new List<GameObject> { aster };
		return scene;
	}

	/// <summary>
	/// A block template: sprite child 128 x 128, Rigidbody, particle child, touch sent to the GameManager.
	/// </summary>
	Block Template( GameObject parent, Block.Type type ) {
		// A template is named after its type, for example "Diamond", and its sprite takes the
		// lower-cased name, "diamond".
		GameObject template = Child( parent, type.ToString() );
		Block block = template.AddComponent<Block>();
		block.type = type;
		block.sprite = Child( template, "Sprite" ).AddComponent<UISprite>();
		block.sprite.spriteName = type.ToString().ToLower();
		block.sprite.transform.localScale = new Vector3( 128, 128, 1 );
		// The Rigidbody lets the engine's physics step move the blocks; Busy does not watch it,
		// only tweens, particles and the game mode.
		template.AddComponent<Rigidbody>();
		GameObject particle = Child( template, "Particle" );
		block.particle = particle.AddComponent<ParticleSystem>();
		particle.AddComponent<BlockParticle>();
		TouchUtility touch = template.AddComponent<TouchUtility>();
		// A touch on a block is relayed as OnClick to the GameManager; Tap reaches the same path
		// by sending OnClick to the block itself.
		touch.sendGameObject = new TouchUtility.SendGameObject[] { new TouchUtility.SendGameObject( game.gameObject, "OnClick" ) };
		return block;
	}

	GameObject BuildRanking( GameObject parent ) {
		GameObject scene = Child( parent, "RankingScene" );
		scene.SetActive( false );
		ranking = Child( scene, "RankingManager" ).AddComponent<RankingManager>();
		ranking.name = Child( scene, "Name" ).AddComponent<UIInput>();
		ranking.cover = new List<GameObject>();
		ranking.mark = new List<UISprite>();
		// The six tabs are added in this order, so ranking.cover and ranking.mark share the tab
		// index. Each tab button sends OnClick to the RankingManager.
		foreach( string tab in new string[] { "Daily", "Weekly", "Monthly", "All", "Local", "World" } ) {
			GameObject panel = Child( Button( scene, tab, SceneManager.Scene.None, ranking.gameObject ), "Panel" );
			GameObject cover = Child( panel, "Cover" );
			// The Cover gets a collider of its own; Screen drops objects named "Cover" from the
			// button list.
			cover.AddComponent<BoxCollider>();
			ranking.cover.Add( cover );
			ranking.mark.Add( Child( panel, "Mark" ).AddComponent<UISprite>() );
		}

		ranking.view = Child( scene, "List" ).AddComponent<UIDraggablePanel>();
		GameObject grid = Child( ranking.view.gameObject, "Grid" );
		ranking.indexMaterialPivot = Child( grid, "Pivot" );
		// Both Pivot and the Index row template are left inactive; only their copies appear in the
		// list.
		ranking.indexMaterialPivot.SetActive( false );
		ranking.indexMaterial = Child( grid, "Index" ).AddComponent<RankingIndex>();
		ranking.indexMaterial.number = Label( ranking.indexMaterial.gameObject, "Number", string.Empty );
		ranking.indexMaterial.name = Label( ranking.indexMaterial.gameObject, "UserName", string.Empty );
		ranking.indexMaterial.point = Label( ranking.indexMaterial.gameObject, "Point", string.Empty );
		ranking.indexMaterial.country = Label( ranking.indexMaterial.gameObject, "Country", string.Empty );
		ranking.indexMaterial.date = Label( ranking.indexMaterial.gameObject, "Date", string.Empty );
		ranking.indexMaterial.flag = Child( ranking.indexMaterial.gameObject, "Flag" ).AddComponent<UISprite>();
		ranking.indexMaterial.gameObject.SetActive( false );

		ranking.load = Child( scene, "LoadIcon" );
		Child( ranking.load, "Spinner" ).AddComponent<ProgressBar>();
		ranking.message = Child( scene, "Message" );
		// The message starts scaled to zero and inactive, so neither it nor its Retry and GiveUp
		// buttons show until the manager opens it.
		ranking.message.transform.localScale = Vector3.zero;
		Label( ranking.message, "MessageText", "Could not connect to the server." );
		Button( ranking.message, "Retry", SceneManager.Scene.None, ranking.gameObject );
		Button( ranking.message, "GiveUp", SceneManager.Scene.None, ranking.gameObject );
		ranking.message.SetActive( false );
		Button( scene, "Regist", SceneManager.Scene.None, ranking.gameObject );
		// Game and Ranking each have a "Title" button; only one scene is active at a time, so Find
		// resolves the name to the button on screen.
		Button( scene, "Title", SceneManager.Scene.Title, null );
		return scene;
	}

	public static GameObject Child( GameObject parent, string name ) {
		GameObject child = new GameObject( name );
		// Reparented after creation, so the child starts at the GameObject defaults and then hangs
		// under the parent.
		child.transform.parent = parent.transform;
		return child;
	}

	static UILabel Label( GameObject parent, string name, string text ) {
		UILabel label = Child( parent, name ).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button: to a scene, or sending OnClick to a manager.
	/// </summary>
	static GameObject Button( GameObject parent, string name, SceneManager.Scene scene, GameObject receiver ) {
		GameObject button = Child( parent, name );
		button.AddComponent<BoxCollider>();
		TouchUtility touch = button.AddComponent<TouchUtility>();
		touch.scene = scene;
		touch.sendGameObject = new TouchUtility.SendGameObject[] { new TouchUtility.SendGameObject( receiver, "OnClick" ) };
		return button;
	}

	static T Tween<T>( GameObject target, float duration, GameObject receiver, string method ) where T : UITweener {
		T tween = target.AddComponent<T>();
		tween.duration = duration;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = method;
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// The active object of that name that takes clicks.
	/// </summary>
	public static GameObject Find( string name ) {
		// An active object with a BoxCollider is preferred; otherwise the first active object of
		// that name is used. Ties go to creation order.
		return Engine.Objects.FirstOrDefault( o => o.name == name && o.activeInHierarchy && o.GetComponent<BoxCollider>() != null )
			?? Engine.Objects.FirstOrDefault( o => o.name == name && o.activeInHierarchy );
	}

	/// <summary>
	/// A click as the UI toolkit delivers it: OnClick to every script of the object.
	/// </summary>
	public static bool Click( string name ) {
		GameObject target = Find( name );
		if( target == null ) {
			return false;
		}
		// DontRequireReceiver keeps an object without any OnClick method from logging an error, so
		// Click still returns true for it.
		target.SendMessage( "OnClick", null, SendMessageOptions.DontRequireReceiver );
		return true;
	}

	/// <summary>
	/// Taps the block shown at that row and column.
	/// </summary>
	public bool Tap( int row, int column ) {
		// Bounds and an empty cell both give false before any message is sent; game.block is
		// indexed [row, column].
		if( game.block == null || row < 0 || column < 0 || row >= game.block.GetLength( 0 ) || column >= game.block.GetLength( 1 ) || game.block[ row, column ] == null ) {
			return false;
		}
		game.block[ row, column ].SendMessage( "OnClick", null, SendMessageOptions.DontRequireReceiver );
		return true;
	}

	/// <summary>
	/// Types into the active input field.
	/// </summary>
	public static bool Type( string text ) {
		// The first active input field in creation order gets the text. It is assigned directly,
		// as a whole, not key by key.
		UIInput input = Engine.Objects.Where( o => o.activeInHierarchy ).Select( o => o.GetComponent<UIInput>() ).FirstOrDefault( i => i != null );
		if( input == null ) {
			return false;
		}
		input.text = text;
		return true;
	}

	/// <summary>
	/// Lets game time run.
	/// </summary>
	public static void Wait( float seconds ) {
		// A fixed 1/30 s per frame, so one second is about 30 frames; zero or negative seconds
		// step nothing.
		for( float t = 0; t < seconds; t += 1f / 30f ) {
			Engine.Step();
		}
	}

	/// <summary>
	/// Steps frames until nothing moves, fades, loads or falls any more (a minute of game time at most).
	/// </summary>
	public void Settle() {
		// calm counts consecutive idle frames. Settle stops after three of them, or after 1800
		// frames, which is 60 s at 30 frames a second.
		int calm = 0;
		// Reset on every Settle, so an effect from an earlier command is not reported again.
		effectShown = null;
		for( int frame = 0; frame < 1800 && calm < 3; frame++ ) {
			Engine.Step();
			if( effect.gameObject.activeInHierarchy && effect.sprite.alpha > 0 ) {
				effectShown = effect.sprite.spriteName;
			}
			// Any busy frame starts the count of calm frames again from zero.
			calm = Busy() ? 0 : calm + 1;
		}
	}

	bool Busy() {
		GameObject[] active = Engine.Objects.Where( o => o.activeInHierarchy ).ToArray();
		// The game is treated as idle only in Judge or Window mode, and the ranking only in None;
		// any other mode keeps Settle stepping.
		GameManager.Mode mode = game.mode;
		return load.gameObject.activeSelf
			|| active.Any( o => o.GetComponent<iTween>() != null || o.GetComponents<UITweener>().Any( t => t.enabled ) )
			|| active.Any( o => o.GetComponents<ParticleSystem>().Any( p => p.isPlaying ) )
			|| ( game.gameObject.activeInHierarchy && mode != GameManager.Mode.Judge && mode != GameManager.Mode.Window )
			|| ( ranking.gameObject.activeInHierarchy && ranking.mode != RankingManager.Mode.None );
	}
}
