// Stand-in for the game engine's WWW and WWWForm: every request goes to the game-server stand-in on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField( string fieldName, string value ) {
			fields.Add( new KeyValuePair<string, string>( fieldName, value ) );
		}
	}

	/// <summary>
	/// GET, or POST with a form. The request ends before the constructor returns, and shows as done
	/// from the next frame on, as a download would. Whatever host the URL names, it is sent to the
	/// address in the setting GAME_SERVER (loopback by default).
	/// </summary>
	public class WWW {
		public static string server = Environment.GetEnvironmentVariable( "GAME_SERVER" ) ?? "http://127.0.0.1:18080";
		static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds( 10 ) };

		public readonly string url;
		public string text;
		public string error;
		public byte[] bytes;
		public Texture texture;
		public AssetBundle assetBundle;

		readonly int frame = Time.frameCount;

		public bool isDone {
			get { return Time.frameCount > frame; }
		}

		public WWW( string url ) : this( url, null ) {
		}

		public WWW( string url, WWWForm form ) {
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage( form == null ? HttpMethod.Get : HttpMethod.Post, server.TrimEnd( '/' ) + new Uri( url ).PathAndQuery );
			if( form != null ) {
				request.Content = new FormUrlEncodedContent( form.fields );
			}
			try {
				using( HttpResponseMessage response = client.Send( request ) ) {
					bytes = response.Content.ReadAsByteArrayAsync().Result;
					text = System.Text.Encoding.UTF8.GetString( bytes );
					if( !response.IsSuccessStatusCode ) {
						error = ( int )response.StatusCode + " " + response.ReasonPhrase;
					} else {
						texture = new Texture();
					}
				}
			}
			catch( Exception e ) {
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>
		/// The bundle's main asset holds the downloaded bytes.
		/// </summary>
		public static WWW LoadFromCacheOrDownload( string url, int version ) {
			WWW www = new WWW( url );
			if( www.error == null ) {
				www.assetBundle = new AssetBundle() { mainAsset = new TextAsset() { bytes = www.bytes } };
			}
			return www;
		}
	}
}
