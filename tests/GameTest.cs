using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test runs the game as the player joins it: a fresh world, the game-server stand-in on a
/// loopback port, the player's scenes, settled on the Title screen.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly GameServer server = new GameServer( 0 );
	protected readonly Scenes scenes;
	string folder;

	protected GameTest() {
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		Application.openedUrls.Clear();
		ObveZa.Android.Dialog.SimpleDialog.current = null;
		AnalyticsManager.init = false;
		server.Start();
		WWW.server = server.Url;
		scenes = new Scenes();
		scenes.Settle();
	}

	public void Dispose() {
		server.Stop();
		Engine.Clear();
		if( folder != null ) {
			System.IO.Directory.Delete( folder, true );
		}
	}

	/// <summary>
	/// Serves the files written here instead of the shipped ones; the folder goes with the test.
	/// </summary>
	protected string Serve( string file, string text ) {
		if( folder == null ) {
			folder = System.IO.Directory.CreateTempSubdirectory().FullName;
			server.DataFolder = folder;
		}
		System.IO.File.WriteAllText( System.IO.Path.Combine( folder, file ), text );
		return file;
	}

	/// <summary>
	/// Clicks, then lets game time run until things settle.
	/// </summary>
	protected void Click( string name ) {
		Assert.True( Scenes.Click( name ), "no button " + name );
		scenes.Settle();
	}

	/// <summary>
	/// Opens the Game screen and lays out the board: one letter a block (.DHCST), rows top first.
	/// </summary>
	protected void Board( params string[] rows ) {
		Click( "Play" );
		Block[,] block = scenes.game.block;
		for( int x = 0; x < block.GetLength( 0 ); x++ ) {
			for( int y = 0; y < block.GetLength( 1 ); y++ ) {
				Block.Type type = ( Block.Type )".DHCST".IndexOf( rows[ x ][ y ] );
				if( type == Block.Type.None ) {
					UnityEngine.Object.Destroy( block[ x, y ].gameObject );
					block[ x, y ] = null;
				} else {
					block[ x, y ].type = type;
				}
				scenes.field.map[ x, y ].type = type;
				scenes.field.map[ x, y ].block = block[ x, y ];
			}
		}
		scenes.game.mode = GameManager.Mode.Judge;
		scenes.game.touch.SetActive( true );
		scenes.Settle();
	}

	/// <summary>
	/// The board as letters, rows top first.
	/// </summary>
	protected string[] Shown() {
		Block[,] block = scenes.game.block;
		string[] rows = new string[ block.GetLength( 0 ) ];
		for( int x = 0; x < rows.Length; x++ ) {
			for( int y = 0; y < block.GetLength( 1 ); y++ ) {
				rows[ x ] += ".DHCST"[ block[ x, y ] == null ? 0 : ( int )block[ x, y ].type ];
			}
		}
		return rows;
	}

	/// <summary>
	/// The field's map agrees with the board: each cell has the kind of its block (None when empty)
	/// and each block rests on its cell.
	/// </summary>
	protected void AssertMapMatches() {
		Block[,] block = scenes.game.block;
		for( int x = 0; x < block.GetLength( 0 ); x++ ) {
			for( int y = 0; y < block.GetLength( 1 ); y++ ) {
				Map cell = scenes.field.map[ x, y ];
				Assert.Equal( block[ x, y ] == null ? Block.Type.None : block[ x, y ].type, cell.type );
				if( block[ x, y ] != null ) {
					Assert.Equal( cell.position.x, block[ x, y ].transform.localPosition.x );
					Assert.Equal( cell.position.y, block[ x, y ].transform.localPosition.y );
				}
			}
		}
	}

	protected void Tap( int row, int column ) {
		Assert.True( scenes.Tap( row, column ) );
		scenes.Settle();
	}
}
