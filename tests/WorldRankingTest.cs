/*
 * The tests fill the server with dated entries through server.Insert, open the ranking screen and
 * its World tab, and compare the rows shown after each tab click.
 */
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The world ranking from the server, and the message when the server cannot be reached.
/// </summary>
public class WorldRankingTest : GameTest {
	string[] Rows() {
		return RankingTest.Rows( scenes.ranking );
	}

	[Fact]
	public void PeriodTabListsTheServersEntriesOfThatPeriod() {
		// The entries lie 0, 3, 20 and 60 days back. The World tab alone lists only today's entry,
		// Weekly adds the 3-day one, Monthly the 20-day one, and All every entry.
		DateTime now = DateTime.Now;
		server.Insert( "Ann", "JP", 900, now );
		server.Insert( "Bob", "US", 700, now.AddDays( -3 ) );
		server.Insert( "Cid", "FR", 800, now.AddDays( -20 ) );
		server.Insert( "Dan", "DE", 950, now.AddDays( -60 ) );
		Click( "Ranking" );

		Click( "World" );
		Assert.Equal( new[] { "1st|Ann|900pt|JP|jp" }, Rows() );
		Click( "Weekly" );
		Assert.Equal( new[] { "1st|Ann|900pt|JP|jp", "2nd|Bob|700pt|US|us" }, Rows() );
		Click( "Monthly" );
		Assert.Equal( new[] { "1st|Ann|900pt|JP|jp", "2nd|Cid|800pt|FR|fr", "3rd|Bob|700pt|US|us" }, Rows() );
		Click( "All" );
		Assert.Equal( new[] { "1st|Dan|950pt|DE|de", "2nd|Ann|900pt|JP|jp", "3rd|Cid|800pt|FR|fr", "4th|Bob|700pt|US|us" }, Rows() );
	}

	[Fact]
	public void ServerDownOpensMessageRetryAsksAgainGiveUpCloses() {
		GameObject message = scenes.ranking.message;
		server.Stop();
		Click( "Ranking" );
		Click( "World" );
		Assert.True( message.activeSelf );
		Assert.Equal( Vector3.one, message.transform.localScale );

		GameServer again = new GameServer( 0 );
		again.Start();
		try {
			WWW.server = again.Url;
			again.Insert( "Ann", "JP", 900, DateTime.Now );
			Click( "Retry" );
			Assert.Equal( Vector3.zero, message.transform.localScale );
			Assert.Equal( new[] { "1st|Ann|900pt|JP|jp" }, Rows() );

			// With this server stopped too, Daily fails and brings the message back. GiveUp closes
			// it and leaves no rows.
			again.Stop();
			Click( "Daily" );
			Assert.Equal( Vector3.one, message.transform.localScale );
			Click( "GiveUp" );
			Assert.Equal( Vector3.zero, message.transform.localScale );
			Assert.Empty( Rows() );
		} finally {
			again.Stop();
		}
	}
}
