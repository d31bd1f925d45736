/*
 * Requests go to a local test server whose data folder holds the files it serves. Each test
 * creates an operation through its manager, with success and failure callbacks that bump the
 * counters. It starts the operation and steps the engine once for it to finish. The checks cover
 * mode, isComplete, each manager's ConnectCount, the answer body and the callback counts.
 */
using System;
using System.IO;
using ObveZa.MonoBehaviour.WWW.AssetBundle;
using ObveZa.MonoBehaviour.WWW.Get;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// GET, JSON and bundle requests through their managers, and the rules of their forms and answers.
/// </summary>
public class HttpTest : GameTest {
	const string FILE = "http://img.example/more/app/Icon/Icon_1/url.txt";
	const string ICON = "http://img.example/more/app/Icon/Icon_1/icon.png";
	const string LIST = "http://rank.example/rest/ranking/list";
	const string INSERT = "http://rank.example/rest/ranking/insert";

	/// <summary>
	/// xUnit makes a new instance for each test, so both counters start at 0 in every test.
	/// </summary>
	int success, failure;

	/// <summary>
	/// The local copy of a file served under Icon/Icon_1, compared with what was downloaded.
	/// </summary>
	string Data( string file ) {
		return Path.Combine( server.DataFolder, "Icon", "Icon_1", file );
	}

	/// <summary>
	/// The fields alternate key and value, for example "category", "all". One step is enough, so
	/// the operation returned has already finished.
	/// </summary>
	JsonOperation Json( string url, params string[] fields ) {
		JsonOperation operation = JsonManager.Create( url, () => success++, () => failure++, fields );
		operation.Start();
		Engine.Step();
		return operation;
	}

	[Fact]
	public void OperationsAnswerThroughTheirCallbacks() {
		WWWGetOperation get = WWWGetManager.Create( FILE, () => success++, () => failure++ );
		get.Start();
		// Before the step the request is counted as connecting. After it, the mode is Success and
		// the count is back to 0.
		Assert.Equal( WWWGetOperation.Mode.Connect, get.mode );
		Assert.False( get.isComplete );
		Assert.Equal( 1, WWWGetManager.ConnectCount );
		Engine.Step();
		Assert.Equal( WWWGetOperation.Mode.Success, get.mode );
		Assert.True( get.isComplete );
		Assert.Equal( 0, WWWGetManager.ConnectCount );
		Assert.Equal( File.ReadAllText( Data( "url.txt" ) ), get.www.text );

		// The entry inserted here is the first one that the list request returns.
		Assert.Equal( JsonOperation.Mode.Success, Json( INSERT, "user_name", "Zed", "user_point", "42" ).mode );
		JsonOperation list = Json( LIST, "category", "all" );
		Assert.True( list.isComplete );
		Assert.Equal( 0, JsonManager.ConnectCount );
		Receiver.Rank rank = list.GetJson<Receiver>().list_rank[ 0 ];
		Assert.Equal( "Zed 42", rank.userName + " " + rank.userPoint );

		AssetBundleOperation bundle = AssetBundleManager.Create( ICON, () => success++, () => failure++ );
		bundle.Start();
		Assert.Equal( 1, AssetBundleManager.ConnectCount );
		Engine.Step();
		Assert.Equal( AssetBundleOperation.Mode.Success, bundle.mode );
		Assert.Equal( File.ReadAllBytes( Data( "icon.png" ) ), bundle.GetAssetBundleToObject<TextAsset>().bytes );
		// Four successes: the GET, the insert, the list and the bundle.
		Assert.Equal( "4 0", success + " " + failure );
	}

	[Fact]
	public void OnlyABracedAnswerCountsAsJson() {
		// Serve returns the file's name. An answer without its closing brace is not JSON and
		// fails; only the fully braced one succeeds.
		foreach( string file in new[] { Serve( "open.txt", "{\"list_rank\":[]" ), Serve( "both.txt", "{\"list_rank\":[]}" ) } ) {
			JsonOperation operation = Json( "http://img.example/more/app/" + file );
			Assert.Equal( file == "both.txt", operation.IsJson() );
			Assert.Equal( file == "both.txt" ? JsonOperation.Mode.Success : JsonOperation.Mode.Failure, operation.mode );
		}
		Assert.Null( Json( FILE ).GetJson<Receiver>() );
		// both.txt succeeded, while open.txt and the plain-text url.txt failed, which gives 1 and
		// 2.
		Assert.Equal( "1 2", success + " " + failure );
	}

	[Fact]
	public void FormFieldsCanBeAddedAndRemoved() {
		JsonOperation add = JsonManager.Create( INSERT, ( Action )null, ( Action )null, "user_name", "Zed", "user_point", "none" );
		// The existing key user_point takes the new value 42 in place of "none", and user_level is
		// added.
		add.AddWWWForm( "user_point", "42", "user_level", "3" );
		add.Start();
		Engine.Step();
		Assert.Equal( JsonOperation.Mode.Success, add.mode );
		Assert.Equal( 42, Json( LIST, "category", "all" ).GetJson<Receiver>().list_rank[ 0 ].userPoint );

		JsonOperation remove = JsonManager.Create( INSERT, ( Action )null, ( Action )null, "user_name", "Amy", "user_point", "7", "user_level", "1" );
		// Without user_point the server turns the insert down, so the operation ends in Failure.
		remove.RemoveAtWWWForm( "user_point" );
		remove.Start();
		Engine.Step();
		Assert.Equal( JsonOperation.Mode.Failure, remove.mode );
	}

	/// <summary>
	/// The removed keys are not read back as a key, value pair (user_name = "user_level").
	/// </summary>
	[Fact]
	public void RemovingTwoFormFieldsLeavesNeither() {
		JsonOperation remove = JsonManager.Create( INSERT, ( Action )null, ( Action )null, "user_name", "Amy", "user_level", "1" );
		// Removing both keys must empty the form completely.
		remove.RemoveAtWWWForm( "user_name", "user_level" );
		Assert.Empty( remove.post );
	}

	[Fact]
	public void RequestsToAStoppedServerFail() {
		// The server is stopped before anything starts. Each request must then fail once, finish,
		// and give back its connection count.
		server.Stop();
		WWWGetOperation get = WWWGetManager.Create( FILE, () => success++, () => failure++ );
		get.Start();
		JsonOperation json = JsonManager.Create( LIST, () => success++, () => failure++, "category", "all" );
		json.Start();
		AssetBundleOperation bundle = AssetBundleManager.Create( ICON, () => success++, () => failure++ );
		bundle.Start();
		Engine.Step();

		Assert.Equal( "0 3", success + " " + failure );
		Assert.Equal( WWWGetOperation.Mode.Failure, get.mode );
		Assert.Equal( JsonOperation.Mode.Failure, json.mode );
		Assert.Equal( AssetBundleOperation.Mode.Failure, bundle.mode );
		Assert.True( get.isComplete && json.isComplete && bundle.isComplete );
		Assert.Equal( 0, WWWGetManager.ConnectCount + JsonManager.ConnectCount + AssetBundleManager.ConnectCount );
	}
}
