/*
 * Both tests lay out a board with Board, remove one pair with Tap, and read the end state from
 * scenes.game: its mode, the Game Over label's alpha, the Clear sign's position, and the window's
 * scale and score. One pair is worth 200 in both tests. The first test also reads the score back
 * from local storage and from the server's list.
 */
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// With no pair left the game ends (an empty board is a Clear), and the result window
/// shows the score, which is stored locally and sent to the server.
/// </summary>
public class GameEndTest : GameTest {
	[Fact]
	public void NoPairLeftIsGameOverAndTheScoreIsKept() {
		// The board is cloned so the shared ClearTest.BOARD stays unchanged. Copying column 2 into
		// column 0 leaves no pair after the tap.
		string[] board = ( string[] )ClearTest.BOARD.Clone();
		board[ 0 ] = board[ 2 ];
		Board( board );
		Tap( 9, 5 );

		Assert.Equal( GameManager.Mode.Window, scenes.game.mode );
		Assert.Equal( 1, scenes.game.gameOver.GetComponent<UILabel>().alpha );
		Assert.Equal( new Vector3( 0, 1200, 0 ), scenes.game.clear.transform.localPosition );
		Assert.Equal( Vector3.one, scenes.game.window.transform.localScale );
		Assert.Equal( "200", scenes.game.windowScore.text );
		RankingManager.RankingData.Index stored = RankingManager.LoadLocalScore().data[ 0 ];
		Assert.Equal( "Player", stored.name );
		Assert.Equal( "200", stored.point );
		using( HttpClient http = new HttpClient() ) {
			FormUrlEncodedContent form = new FormUrlEncodedContent( new Dictionary<string, string> { { "category", "all" } } );
			// Posts category=all to the test server's ranking list and waits on Result for the
			// body.
			string list = http.PostAsync( server.Url + "/x/y/ranking/list", form ).Result.Content.ReadAsStringAsync().Result;
			Assert.Contains( "\"userName\":\"Player\",\"userPoint\":200,", list );
		}
	}

	[Fact]
	public void EmptyBoardIsClear() {
		string[] board = new string[ 10 ];
		for( int x = 0; x < 10; x++ ) {
			// Nine empty columns and one with two T tiles; tapping (9,0) removes that pair and
			// empties the board.
			board[ x ] = x < 9 ? ".........." : "TT........";
		}
		Board( board );
		Tap( 9, 0 );

		Assert.Equal( GameManager.Mode.Window, scenes.game.mode );
		Assert.Equal( Vector3.zero, scenes.game.clear.transform.localPosition );
		Assert.Equal( 0, scenes.game.gameOver.GetComponent<UILabel>().alpha );
		Assert.Equal( "200", scenes.game.windowScore.text );
	}
}
