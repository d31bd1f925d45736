using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Analytics logs a page view and a click event; the debug overlay.
/// </summary>
public class TitleTest : GameTest {
	[Fact]
	public void PlayLogsAnEventAndTitleAPageView() {
		Debug.Log( "mark" );
		Click( "Play" );
		Click( "Title" );
		string log = scenes.debugText.text;
		log = log.Substring( log.IndexOf( "Log : mark\n" ) );
		int click = log.IndexOf( "Log : Analytics event: Title / Click / Title_Play / 1\n" );
		Assert.InRange( click, 1, log.IndexOf( "Log : Analytics page view: Title\n" ) );
	}

	/// <summary>
	/// Memory, frames per second, then the last ten log lines without warnings.
	/// </summary>
	[Fact]
	public void OverlayShowsMemoryFpsAndLastLogLines() {
		for( int i = 1; i <= 11; i++ ) {
			Debug.Log( "line " + i );
		}
		Debug.LogWarning( "warning" );
		Engine.Step();
		string text = scenes.debugText.text;
		Match match = Regex.Match( text, @"^Memory : \d+ / \d+ MB\nFPS : ([\d.]+)\n" );
		Assert.True( match.Success, text );
		Assert.InRange( float.Parse( match.Groups[ 1 ].Value ), 25, 35 );
		Assert.DoesNotContain( "line 1\n", text );
		Assert.EndsWith( "Log : line 2\n", text.Substring( 0, text.IndexOf( "Log : line 3\n" ) ) );
		Assert.EndsWith( "Log : line 11\n", text );
	}
}
