using UnityEngine;
using Xunit;

/// <summary>
/// Screens fade into each other; the UI root grows on a tall screen.
/// </summary>
public class ScreenTest : GameTest {
	/// <summary>
	/// The scene is current, its object alone is active and the fade is over.
	/// </summary>
	void AssertScreen( SceneManager.Scene scene ) {
		Assert.Equal( scene, scenes.sceneManager.scene );
		foreach( SceneManager.SceneObject shown in scenes.sceneManager.sceneObject ) {
			Assert.Equal( shown.scene == scene, shown.gameObject.activeSelf );
		}
		Assert.False( scenes.load.gameObject.activeSelf );
		Assert.Equal( 0, scenes.load.background.alpha );
	}

	[Fact]
	public void ButtonsFadeToTheirScreens() {
		AssertScreen( SceneManager.Scene.Title );
		Assert.True( Scenes.Click( "Play" ) );
		Scenes.Wait( 0.3f );
		Assert.InRange( scenes.load.background.alpha, 0.1f, 0.9f );
		Assert.True( scenes.sceneManager.sceneObject[ 0 ].gameObject.activeSelf );
		scenes.Settle();
		AssertScreen( SceneManager.Scene.Game );
		Click( "Title" );
		AssertScreen( SceneManager.Scene.Title );
		Click( "Ranking" );
		AssertScreen( SceneManager.Scene.Ranking );
		Click( "Title" );
		AssertScreen( SceneManager.Scene.Title );
	}

	/// <summary>
	/// A positive limit counts clicks down and at 0 they are ignored; -1 (the Title buttons)
	/// never runs out.
	/// </summary>
	[Fact]
	public void ClickLimit() {
		TouchUtility ranking = Scenes.Find( "Ranking" ).GetComponent<TouchUtility>();
		ranking.limit = 2;
		for( int i = 1; i >= -1; i-- ) {
			Click( "Ranking" );
			AssertScreen( i >= 0 ? SceneManager.Scene.Ranking : SceneManager.Scene.Title );
			Assert.Equal( System.Math.Max( i, 0 ), ranking.limit );
			if( i >= 0 ) {
				Click( "Title" );
			}
		}
	}

	[Fact]
	public void RootGrowsOnTallScreen() {
		try {
			Assert.Equal( 800, scenes.root.manualHeight );
			Screen.height = 1000;
			Engine.Step();
			Assert.Equal( 1000, scenes.root.manualHeight );
			Screen.width = 960;
			Engine.Step();
			Assert.Equal( 800, scenes.root.manualHeight );
		}
		finally {
			Screen.width = 480;
			Screen.height = 800;
		}
	}
}
