using System;
using UnityEngine;
using Xunit;

/// <summary>
/// A clear of n blocks shows the combo effect of the level for n, on the player's screen too.
/// </summary>
public class EffectTest : GameTest {
	[Fact]
	public void ClearOfFiveShowsItsLevel() {
		string[] board = ( string[] )ClearTest.BOARD.Clone();
		board[ 9 ] = "TTTTTSCSCS";
		Board( board );
		Tap( 9, 0 );
		Assert.Equal( "combo_great", scenes.effect.sprite.spriteName );
		Assert.Equal( Vector3.one, scenes.effect.transform.localScale );
		Assert.Equal( 0, scenes.effect.sprite.alpha );
		Assert.Contains( "Effect: combo_great", Program.Screen( scenes ) );
		Click( "Undo" );
		Assert.DoesNotContain( "Effect:", Program.Screen( scenes ) );
	}

	/// <summary>
	/// Levels at 2, 5 and 10: below the first nothing shows, between two levels the lower one,
	/// at and past the last level the last one.
	/// </summary>
	[Fact]
	public void LevelIsChosenByCombo() {
		Func<int, string> level = combo => {
			scenes.effect.sprite.spriteName = "none";
			scenes.effect.TweenEffect( combo );
			return scenes.effect.sprite.spriteName;
		};
		Assert.Equal( "none", level( 1 ) );
		Assert.Equal( "combo_good", level( 2 ) );
		Assert.Equal( "combo_good", level( 4 ) );
		Assert.Equal( "combo_great", level( 5 ) );
		Assert.Equal( "combo_great", level( 9 ) );
		Assert.Equal( "combo_excellent", level( 10 ) );
		Assert.Equal( "combo_excellent", level( 40 ) );
	}
}
