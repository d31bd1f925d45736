using Xunit;

/// <summary>
/// Job 2: clearing blocks.
/// </summary>
public class ClearTest : GameTest {
	/// <summary>
	/// A checkerboard of four kinds with two pairs: Hearts at the top left, Stars at the bottom.
	/// </summary>
	static readonly string[] BOARD = {
		"HHDHDHDHDH",
		"CSCSCSCSCS",
		"DHDHDHDHDH",
		"CSCSCSCSCS",
		"DHDHDHDHDH",
		"CSCSCSCSCS",
		"DHDHDHDHDH",
		"CSCSCSCSCS",
		"DHDHDHDHDH",
		"CSCSCTTSCS",
	};

	[Fact]
	public void TappedPairIsClearedScoresAndBlocksAboveFall() {
		Board( BOARD );
		Tap( 9, 5 );

		Assert.Equal( 200, scenes.game.scorePoint );
		Assert.Equal( "200", scenes.game.score.text );
		string[] rows = Shown();
		Assert.Equal( "HHDHD..HDH", rows[ 0 ] );
		Assert.Equal( "CSCSCHDSCS", rows[ 9 ] );
		Assert.Equal( scenes.field.map[ 9, 5 ].pocition.y, scenes.game.block[ 9, 5 ].transform.localPosition.y );
	}
}
