using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using GameServerStandIn;

/// <summary>
/// The player: starts the game-server stand-in, builds the scenes, then reads one command a line
/// and prints the screen after each.
/// </summary>
public static class Program {
	/// <summary>
	/// The board's letter for each Block.Type: none, Diamond, Heart, Circle, Square, sTar.
	/// </summary>
	const string LETTERS = ".DHCST";

	/// <summary>
	/// How many entries of Application.openedUrls earlier screens have printed; it only grows, so
	/// each URL is printed once, on the first screen after it was opened.
	/// </summary>
	static int shownUrls;

	public static void Main( string[] args ) {
		// Loaded before the scenes are built, because Engine.Load wakes the scripts and any prefs
		// they read must already be there.
		PlayerPrefs.Load( Environment.GetEnvironmentVariable( "PLAYER_PREFS" ) ?? "player.prefs.json" );
		// The port comes from the game's own server URL, so requests the game sends to that URL
		// reach this process.
		GameServer server = new GameServer( new Uri( WWW.server ).Port );
		server.Start();
		Scenes scenes = new Scenes();
		// Frames run before the first print so that the first screen shows the state after startup
		// has finished.
		scenes.Settle();
		Console.WriteLine( Screen( scenes ) );

		string line;
		// Once the game has quit, no further line is read.
		while( !Application.isQuitting && ( line = Console.ReadLine() ) != null ) {
			// The line is split at the first space only, so the argument keeps its inner spaces:
			// "type my name" gives the command "type" and the argument "my name".
			string[] words = line.Trim().Split( ' ', 2 );
			string argument = words.Length > 1 ? words[ 1 ].Trim() : string.Empty;
			string error = null;
			switch( words[ 0 ] ) {
			case "click":
				error = Scenes.Click( argument ) ? null : "no such button: " + argument;
				break;
			case "tap":
				string[] cell = argument.Split( ' ' );
				int row, column;
				// The && chain short-circuits, so Tap runs only when exactly two integers parsed:
				// "tap 3" and "tap a b" give the error without tapping anything.
				error = cell.Length == 2 && int.TryParse( cell[ 0 ], out row ) && int.TryParse( cell[ 1 ], out column ) && scenes.Tap( row, column ) ? null : "no block at: " + argument;
				break;
			case "type":
				error = Scenes.Type( argument ) ? null : "no input field";
				break;
			case "dialog":
				error = ObveZa.Android.Dialog.SimpleDialog.Press( argument ) ? null : "no dialog or button: " + argument;
				break;
			case "wait":
				float seconds;
				// Invariant culture makes "0.5" parse on any system locale; Wait then steps fixed
				// 1/30 s frames, so 0.5 is about 15 frames.
				if( float.TryParse( argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds ) ) {
					Scenes.Wait( seconds );
				} else {
					error = "wait SECONDS";
				}
				break;
			case "quit":
				Application.Quit();
				break;
			case "":
				break;
			default:
				error = "commands: click NAME, tap ROW COL, type TEXT, dialog positive|neutral|negative, wait SECONDS, quit";
				break;
			}
			// After quit the loop breaks before Settle and before printing, so no screen follows
			// the quit command.
			if( Application.isQuitting ) {
				break;
			}
			// Settle also runs after failed commands and empty lines, so the printed screen always
			// reflects the frames the command started.
			scenes.Settle();
			if( error != null ) {
				Console.WriteLine( "! " + error );
			}
			Console.WriteLine( Screen( scenes ) );
		}
		server.Stop();
	}

	/// <summary>
	/// The screen as text: scene, shown labels, buttons, board, ranking rows, dialog, URLs opened, debug text.
	/// </summary>
	public static string Screen( Scenes scenes ) {
		StringBuilder screen = new StringBuilder();
		// " (fading)" is added while the Load object is active, since the scene shown beneath may
		// still be changing.
		screen.AppendLine( "==== " + scenes.sceneManager.scene + ( scenes.load.gameObject.activeSelf ? " (fading)" : string.Empty ) + " ====" );
		// Taken once, in Engine.Objects order (creation order), and reused for the labels, the
		// ranking rows and the buttons.
		GameObject[] shown = Engine.Objects.Where( o => o.activeInHierarchy && Shown( o.transform ) ).ToArray();
		// Direct children of a RankingIndex are left out here because the rows are printed as
		// whole lines below.
		foreach( GameObject o in shown.Where( o => o.transform.parent == null || o.transform.parent.GetComponent<RankingIndex>() == null ) ) {
			UILabel label = o.GetComponent<UILabel>();
			// A label that is fully transparent or has no text is not printed.
			if( label != null && label.alpha > 0 && !string.IsNullOrEmpty( label.text ) ) {
				screen.AppendLine( o.name + ": " + label.text );
			}
			UIInput input = o.GetComponent<UIInput>();
			if( input != null ) {
				screen.AppendLine( o.name + ": [" + input.text + "]" );
			}
		}
		// Read from the last Settle, because the effect sprite has normally faded out again before
		// the screen is printed.
		if( scenes.effectShown != null ) {
			screen.AppendLine( "Effect: " + scenes.effectShown );
		}
		// Sorted by descending local y, so the topmost row prints first.
		foreach( RankingIndex row in shown.Select( o => o.GetComponent<RankingIndex>() ).Where( r => r != null ).OrderByDescending( r => r.transform.localPosition.y ) ) {
			screen.AppendLine( string.Join( "  ", row.number.text, row.name.text, row.point.text, row.country.text, row.date.text, "flag " + row.flag.spriteName ) );
		}
		if( scenes.game.gameObject.activeInHierarchy && scenes.game.block != null ) {
			Block[,] block = scenes.game.block;
			// Column header: for a board three columns wide this gives "    0 1 2 ".
			screen.AppendLine( "    " + string.Concat( Enumerable.Range( 0, block.GetLength( 1 ) ).Select( c => c + " " ) ) );
			for( int row = 0; row < block.GetLength( 0 ); row++ ) {
				screen.Append( row.ToString().PadLeft( 2 ) + "  " );
				for( int column = 0; column < block.GetLength( 1 ); column++ ) {
					// An empty cell prints '.'. Otherwise the integer value of Block.Type indexes
					// LETTERS directly, so any value above 5 would throw IndexOutOfRange.
					screen.Append( LETTERS[ block[ row, column ] == null ? 0 : ( int )block[ row, column ].type ] + " " );
				}
				screen.AppendLine();
			}
		}
		if( scenes.icon.gameObject.activeInHierarchy ) {
			MeshRenderer renderer = scenes.icon.GetComponent<MeshRenderer>();
			// The icon counts as fetched only when the renderer shows the manager's icon texture
			// and that texture is not null.
			screen.AppendLine( "Icon: " + ( renderer.material.mainTexture == scenes.icon.icon && scenes.icon.icon != null ? "fetched icon, " + scenes.icon.url : "default icon" ) );
		}
		if( scenes.ranking.gameObject.activeInHierarchy ) {
			// The tab name comes from cover.parent.parent, because each Cover sits in a Panel
			// under its tab button. Only tabs whose Cover is inactive are listed.
			screen.AppendLine( "tabs: " + string.Join( " ", scenes.ranking.cover.Where( c => !c.activeSelf ).Select( c => c.transform.parent.parent.name ) ) );
		}
		// && binds tighter than ||, so the "Cover" exclusion applies only to the collider test.
		// Objects with MoreButton or the icon Manager are listed even though they have no
		// collider.
		string[] buttons = shown.Where( o => o.GetComponent<BoxCollider>() != null && o.name != "Cover" || o.GetComponent<MoreButton>() != null || o.GetComponent<ObveZa.More.Icon.Manager>() != null ).Select( o => o.name ).ToArray();
		screen.AppendLine( "buttons: " + string.Join( " ", buttons ) );
		ObveZa.Android.Dialog.SimpleDialog dialog = ObveZa.Android.Dialog.SimpleDialog.current;
		if( dialog != null ) {
			screen.AppendLine( "dialog: " + dialog.title + " / " + dialog.text + " [" + dialog.positiveText + "] [" + dialog.neutralText + "] [" + dialog.negativeText + "]" );
		}
		// The loop advances the static counter, so the URLs opened since the last screen are
		// printed once and then skipped.
		for( ; shownUrls < Application.openedUrls.Count; shownUrls++ ) {
			screen.AppendLine( "opened: " + Application.openedUrls[ shownUrls ] );
		}
		// A null text prints no debug section; empty text prints the header alone.
		if( scenes.debugText.text != null ) {
			screen.AppendLine( "-- debug --" );
			screen.Append( scenes.debugText.text );
		}
		return screen.ToString();
	}

	/// <summary>
	/// Not scaled to zero, and on the screen.
	/// </summary>
	static bool Shown( Transform transform ) {
		Vector3 scale = transform.lossyScale;
		Vector3 position = transform.position;
		// Objects scaled to zero in x or y count as hidden, for example the result window before
		// its scale tween. Objects with a world x or y of 1000 or more count as off-screen.
		return scale.x != 0 && scale.y != 0 && Math.Abs( position.x ) < 1000 && Math.Abs( position.y ) < 1000;
	}
}
