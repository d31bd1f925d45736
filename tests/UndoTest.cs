using Xunit;

/// <summary>
/// Undo gives back the board and score from before the last clear.
/// </summary>
public class UndoTest : GameTest {
	[Fact]
	public void UndoRestoresBoardAndScore() {
		Board( ClearTest.BOARD );
		Tap( 9, 5 );
		Click( "Undo" );
		Assert.Equal( ClearTest.BOARD, Shown() );
		Assert.Equal( 0, scenes.game.scorePoint );
		Assert.Equal( "0", scenes.game.score.text );
		AssertMapMatches();

		Click( "Undo" );
		Assert.Equal( ClearTest.BOARD, Shown() );
		Assert.Equal( 0, scenes.game.scorePoint );

		Tap( 9, 5 );
		Assert.Equal( 200, scenes.game.scorePoint );
	}

	/// <summary>
	/// A cleared cell that nothing falls into loses its kind in the map, so a pair cleared
	/// from the top row stays cleared after Undo of the next clear (a third pair keeps the game on).
	/// </summary>
	[Fact]
	public void TopRowPairStaysClearedAfterUndoOfTheNextClear() {
		string[] board = ( string[] )ClearTest.BOARD.Clone();
		board[ 4 ] = "DHDHDHDHDD";
		Board( board );
		Tap( 0, 0 );
		string[] before = Shown();
		Assert.Equal( "..DHDHDHDH", before[ 0 ] );

		Tap( 9, 5 );
		Click( "Undo" );
		Assert.Equal( before, Shown() );
		Assert.Equal( 200, scenes.game.scorePoint );
		AssertMapMatches();
	}
}
