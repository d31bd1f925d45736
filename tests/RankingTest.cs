/*
 * Scores are saved directly through RankingManager.SaveLocalScore. They are read back either with
 * LoadLocalScore or from the rows the ranking screen shows after Click("Ranking"). Rows are taken
 * as active RankingIndex children of the grid holding indexMaterial and ordered by height, so the
 * order is the one seen on screen, not the child order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The local ranking and the player's name; the rules of the stored scores.
/// </summary>
public class RankingTest : GameTest {
	/// <summary>
	/// A board with no pair left: the game ends at once.
	/// </summary>
	static readonly string[] NO_PAIR = Enumerable.Range( 0, 10 ).Select( x => x % 2 == 0 ? "DHDHDHDHDH" : "CSCSCSCSCS" ).ToArray();

	/// <summary>
	/// The shown rows, top first: number|name|points|country|flag.
	/// </summary>
	internal static string[] Rows( RankingManager ranking ) {
		return RankingRows( ranking ).Select( row => string.Join( "|", row.number.text, row.name.text, row.point.text, row.country.text, row.flag.spriteName ) ).ToArray();
	}

	static IEnumerable<RankingIndex> RankingRows( RankingManager ranking ) {
		Transform grid = ranking.indexMaterial.transform.parent;
		// Children without a RankingIndex and inactive ones are dropped before sorting.
		return Enumerable.Range( 0, grid.childCount ).Select( i => grid.GetChild( i ).GetComponent<RankingIndex>() )
			.Where( row => row != null && row.gameObject.activeSelf ).OrderByDescending( row => row.transform.localPosition.y );
	}

	static void Save( string name, int point, string country = "JP", string date = "2026-01-01" ) {
		// SaveLocalScore returns a bool, and every save must report true.
		Assert.True( RankingManager.SaveLocalScore( name, point.ToString(), date, country ) );
	}

	static string[] Stored() {
		// Empty slots stay null; any other entry becomes name followed by points, e.g. "Bob" and
		// "400" give "Bob400".
		return RankingManager.LoadLocalScore().data.Select( entry => entry == null ? null : entry.name + entry.point ).ToArray();
	}

	[Fact]
	public void LocalListShowsStoredScoresHighFirst() {
		Save( "Ann", 100, "JP", "2026-01-01" );
		Save( "Bob", 400, "US", "2026-01-02" );
		Save( "Cid", 200, "FR", "2026-01-03" );
		Save( "Dee", 300, "GB", "2026-01-04" );
		Click( "Ranking" );

		// Rows follow points, highest first, and each date stays with its own row. The flag sprite
		// is the country in lower case.
		Assert.Equal( new[] { "1st|Bob|400pt|US|us", "2nd|Dee|300pt|GB|gb", "3rd|Cid|200pt|FR|fr", "4th|Ann|100pt|JP|jp" }, Rows( scenes.ranking ) );
		Assert.Equal( new[] { "2026-01-02", "2026-01-04", "2026-01-03", "2026-01-01" }, RankingRows( scenes.ranking ).Select( row => row.date.text ) );
	}

	/// <summary>
	/// A lower second score is kept, under the first.
	/// </summary>
	[Fact]
	public void LowerSecondScoreIsListedUnderTheFirst() {
		Save( "Ann", 500 );
		Save( "Ann", 300 );
		Click( "Ranking" );

		Assert.Equal( new[] { "1st|Ann|500pt|JP|jp", "2nd|Ann|300pt|JP|jp" }, Rows( scenes.ranking ) );
	}

	/// <summary>
	/// 21st, 22nd, 23rd (not 21th...), while 11th, 12th, 13th stay.
	/// </summary>
	[Fact]
	public void OrdinalsFollowTheLastDigitsPastTwenty() {
		// P1 to P23 score 1 to 23, so P23 is shown first.
		for( int i = 1; i <= 23; i++ ) {
			Save( "P" + i, i );
		}
		Click( "Ranking" );

		string[] numbers = Rows( scenes.ranking ).Select( row => row.Split( '|' )[ 0 ] ).ToArray();
		Assert.Equal( 23, numbers.Length );
		Assert.Equal( new[] { "11th", "12th", "13th", "14th" }, numbers.Skip( 10 ).Take( 4 ) );
		Assert.Equal( new[] { "21st", "22nd", "23rd" }, numbers.Skip( 20 ) );
	}

	[Fact]
	public void NameFieldShowsStoresAndTagsLaterScores() {
		Click( "Ranking" );
		Assert.Equal( "Player", scenes.ranking.name.text );

		Assert.True( Scenes.Type( "Ann" ) );
		// Typing the name and settling stores it without Regist; pressing Regist stores a new name
		// too.
		scenes.Settle();
		Assert.Equal( "Ann", RankingManager.LoadName() );

		Scenes.Type( "Bob" );
		Assert.True( Scenes.Click( "Regist" ) );
		Assert.Equal( "Bob", RankingManager.LoadName() );

		Click( "Title" );
		Click( "Ranking" );
		Assert.Equal( "Bob", scenes.ranking.name.text );
		Click( "Title" );
		Board( NO_PAIR );
		// A NO_PAIR game ends at once with 0 points, stored under the saved name as "Bob0".
		Assert.Equal( "Bob0", Stored()[ 0 ] );
	}

	[Fact]
	public void SaveLocalScoreKeepsOrderPutsTiesAboveAndKeepsAHundred() {
		Save( "a", 300 );
		Save( "b", 500 );
		Save( "c", 300 );
		Save( "d", 400 );
		// c has the same 300 as a but was saved later, so it goes above a.
		Assert.Equal( new[] { "b500", "d400", "c300", "a300" }, Stored().Take( 4 ) );

		for( int i = 0; i < 110; i++ ) {
			Save( "x", 1000 + i );
		}
		// 110 scores from 1000 to 1109 plus a 5 are saved. Only the best hundred are kept, 1109
		// down to 1010 (1109 - 99), so the 5 and every earlier score fall out.
		Save( "low", 5 );
		string[] stored = Stored();
		Assert.Equal( 100, stored.Length );
		Assert.Equal( "x1109", stored[ 0 ] );
		Assert.Equal( "x1010", stored[ 99 ] );
	}

	[Fact]
	public void LoadNameGivesPlayerWhenNoneOrEmpty() {
		Assert.Equal( "Player", RankingManager.LoadName() );
		// An empty saved name falls back to "Player".
		RankingManager.SaveName( string.Empty );
		Assert.Equal( "Player", RankingManager.LoadName() );
	}
}
