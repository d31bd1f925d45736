using Xunit;

/// <summary>
/// Clearing blocks, and the rules it rests on: the chain search, GetIsChain's codes, the
/// fall and pack moves and the score for a group.
/// </summary>
public class ClearTest : GameTest {
	/// <summary>
	/// A checkerboard of four kinds with two pairs: Hearts at the top left, Stars at the bottom.
	/// </summary>
	public static readonly string[] BOARD = {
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
		Assert.True( scenes.Tap( 9, 5 ) );
		Scenes.Wait( 0.25f );
		Assert.InRange( int.Parse( scenes.game.score.text ), 1, 199 );
		scenes.Settle();

		Assert.Equal( 200, scenes.game.scorePoint );
		Assert.Equal( "200", scenes.game.score.text );
		string[] rows = Shown();
		Assert.Equal( "HHDHD..HDH", rows[ 0 ] );
		Assert.Equal( "CSCSCHDSCS", rows[ 9 ] );
		AssertMapMatches();
	}

	[Fact]
	public void LoneBlockDoesNothingAndEmptyColumnClosesToTheLeft() {
		string[] board = new string[ 10 ];
		for( int x = 0; x < 10; x++ ) {
			board[ x ] = "T" + BOARD[ x % 2 + 2 ].Substring( 1 );
		}
		Board( board );
		Tap( 4, 5 );
		Assert.Equal( board, Shown() );
		Assert.Equal( 0, scenes.game.scorePoint );

		Tap( 3, 0 );
		Assert.Equal( 5000, scenes.game.scorePoint );
		Assert.Equal( "HDHDHDHDH.", Shown()[ 0 ] );
		Assert.Equal( "SCSCSCSCS.", Shown()[ 9 ] );
		AssertMapMatches();
	}

	/// <summary>
	/// The search follows a kind to all four sides, but not across a corner.
	/// </summary>
	[Fact]
	public void ChainSearchFollowsFourSidesNotCorners() {
		Board( "..........", "..........", "..........", "..........", "..........", "..........",
		       "..T.......",
		       ".T........",
		       "TTT.......",
		       "HTH......." );
		Tap( 8, 1 );
		Assert.Equal( 1250, scenes.game.scorePoint );
		Assert.Equal( ".T........", Shown()[ 8 ] );
		Assert.Equal( "HH........", Shown()[ 9 ] );
	}

	/// <summary>
	/// 0 while a pair of one kind touches (edges included), 2 when blocks are left but no pair, 1
	/// when none is left, -1 without a board.
	/// </summary>
	[Fact]
	public void GetIsChainCodes() {
		Board( "..........", "..........", "..........", "..........", "..........", "..........", "..........", "..........",
		       ".......T.S",
		       "........TS" );
		Field field = scenes.field;
		Block[,] block = ( Block[,] )scenes.game.block.Clone();
		Assert.Equal( 0, field.GetIsChain( block ) );
		block[ 8, 9 ] = null;
		Assert.Equal( 2, field.GetIsChain( block ) );
		block[ 9, 8 ] = block[ 9, 9 ];
		Assert.Equal( 0, field.GetIsChain( block ) );
		Assert.Equal( 1, field.GetIsChain( new Block[ 10, 10 ] ) );
		Assert.Equal( -1, field.GetIsChain( null ) );
	}

	/// <summary>
	/// Two whole columns and two cells of the next one go: that column falls over both gaps, and
	/// every column to the right closes up by two.
	/// </summary>
	[Fact]
	public void FallAndPackCloseEveryGap() {
		string[] board = new string[ 10 ];
		for( int x = 0; x < 10; x++ ) {
			board[ x ] = "HS"[ x % 2 ] + "TT" + "DHCSDTHTCS"[ x ] + BOARD[ x % 2 + 2 ].Substring( 4 );
		}
		Board( board );
		Tap( 0, 1 );

		Assert.Equal( 100 * 22 * 11, scenes.game.scorePoint );
		Assert.Equal( new string[] {
			"H.DHDHDH..",
			"S.CSCSCS..",
			"HDDHDHDH..",
			"SHCSCSCS..",
			"HCDHDHDH..",
			"SSCSCSCS..",
			"HDDHDHDH..",
			"SHCSCSCS..",
			"HCDHDHDH..",
			"SSCSCSCS..",
		}, Shown() );
		AssertMapMatches();
	}

	/// <summary>
	/// A group of n scores 100 n (1 + 0.5 (n - 2)): 200, 450, 800.
	/// </summary>
	[Fact]
	public void ScoreGrowsWithGroupSize() {
		Board( "..........", "..........", "..........", "..........", "..........", "..........", "..........", "..........", "..........",
		       "TTHHHSSSSD" );
		Tap( 9, 0 );
		Assert.Equal( 200, scenes.game.scorePoint );
		Tap( 9, 0 );
		Assert.Equal( 650, scenes.game.scorePoint );
		Tap( 9, 0 );
		Assert.Equal( 1450, scenes.game.scorePoint );
	}
}
