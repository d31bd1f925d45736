/*
 * The tests begin on the Title screen, with the lead dialog shown as scenes.lead and the more-apps
 * icon as scenes.icon. Clicks that open links are read back from Application.openedUrls in the
 * order they were made.
 */
using System.IO;
using System.Linq;
using ObveZa.Android.Dialog;
using UnityEngine;
using Xunit;

/// <summary>
/// The lead-app dialog, the more-apps icon and the more button of the Title screen.
/// </summary>
public class TitleLinksTest : GameTest {
	[Fact]
	public void LeadDialogShowsTheJapaneseTextAndEachButtonOpensItsUrl() {
		Assert.Same( scenes.lead, SimpleDialog.current );
		Assert.Equal( "おすすめアプリ", scenes.lead.title );
		Assert.Equal( "ほかのパズルゲームも遊んでみませんか？", scenes.lead.text );

		foreach( string button in new[] { "positive", "neutral", "negative" } ) {
			// Each button is pressed on a freshly opened dialog, and the three URLs are expected
			// in press order.
			scenes.lead.Open();
			Assert.True( SimpleDialog.Press( button ) );
		}
		Assert.Equal( new[] { "http://more.example/apps/jp", "http://more.example/news/jp", "http://more.example/top/jp" }, Application.openedUrls );
	}

	[Fact]
	public void MoreIconShowsTheFetchedIconAndOpensItsUrl() {
		ObveZa.More.Icon.Manager icon = scenes.icon;
		string url = File.ReadAllText( Path.Combine( server.DataFolder, "Icon", icon.Url.Split( '/' )[ 6 ], "url.txt" ) );
		Assert.Equal( url, icon.url );
		Assert.NotNull( icon.icon );
		Assert.Same( icon.icon, icon.GetComponent<MeshRenderer>().material.mainTexture );
		Click( "Icon" );
		Assert.Equal( url, Application.openedUrls.Last() );
		// Going to Play and back must keep the same texture on the icon.
		Click( "Play" );
		Click( "Title" );
		Assert.Same( icon.icon, icon.GetComponent<MeshRenderer>().material.mainTexture );

		// A manager that has not fetched a URL opens Default when clicked.
		GameObject fresh = new GameObject( "Fresh" );
		fresh.AddComponent<MeshRenderer>();
		fresh.AddComponent<ObveZa.More.Icon.Manager>();
		fresh.SendMessage( "OnClick" );
		Assert.Equal( ObveZa.More.Icon.Manager.Default, Application.openedUrls.Last() );
	}

	[Fact]
	public void MoreButtonOpensItsUrl() {
		Click( "More" );
		Assert.Equal( new[] { "http://more-apps.example/" }, Application.openedUrls );
	}

	[Fact]
	public void LeadDialogIgnoresAnUnpairedKeyAndStaysClosedAtPercentZero() {
		// The last key, PositiveURL, has no value. It must be ignored without any exception, while
		// Percent 100 still shows the dialog.
		Serve( "DialogJP.txt", "Title,T,Body,B,Percent,100,PositiveURL" );
		LeadApplication lead = Lead();
		Assert.Same( lead, SimpleDialog.current );
		Assert.Equal( "B", lead.text );
		Assert.Null( lead.positiveURL );
		Assert.Empty( Engine.exceptions );

		// current is cleared so the next check can show that Percent 0 opens nothing, even though
		// the title is still read.
		SimpleDialog.current = null;
		Serve( "DialogJP.txt", "Title,U,Percent,0" );
		lead = Lead();
		Assert.Equal( "U", lead.title );
		Assert.Null( SimpleDialog.current );
	}

	/// <summary>
	/// A new dialog object, after its text has been fetched.
	/// </summary>
	LeadApplication Lead() {
		LeadApplication lead = new GameObject( "Lead" ).AddComponent<LeadApplication>();
		// Settling lets the dialog finish fetching its text before it is returned.
		scenes.Settle();
		return lead;
	}
}
