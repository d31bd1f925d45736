/*
 * Loads remote dialog settings and, by chance, shows a promotional dialog. Start picks one of two
 * text addresses depending on whether the country code is jp and starts the download. Success
 * fills the inherited dialog fields and the three button URLs from the text, then opens the dialog
 * with a probability of percent. Update keeps unset button targets pointing at this object and at
 * the Name method names, so a button press reaches Positive, Neutral or Negative, which open the
 * matching URL when one is set.
 */
using UnityEngine;
using ObveZa.Android;
using ObveZa.MonoBehaviour.WWW.Get;
using ObveZa.Android.Dialog;

/// <summary>
/// 告知アプリ用.
/// </summary>
[ExecuteInEditMode]
public class LeadApplication : SimpleDialog {
	
	#region declaration
	/// <summary>
	/// 区分け.
	/// </summary>
	public enum Type {
		Title,
		Body,
		PositiveText,
		PositiveURL,
		NeutralText,
		NeutralURL,
		NegativeText,
		NegativeURL,
		Percent,
		Interstitial,
	}
	
	/// <summary>
	/// URL.
	/// </summary>
	const string URL = "http://img.example/more/JewelPop/Dialog.txt";
	
	/// <summary>
	/// URL 日本用.
	/// </summary>
	const string URL_JP = "http://img.example/more/JewelPop/DialogJP.txt";
	
	/// <summary>
	/// 分割文字.
	/// </summary>
	const string Split = ",";
	
	/// <summary>
	/// WWW.
	/// </summary>
	public WWWGetOperation operation;
	
	/// <summary>
	/// ポジティブ用URL.
	/// </summary>
	public string positiveURL;
	
	/// <summary>
	/// ニュートラル用URL.
	/// </summary>
	public string neutralURL;
	
	/// <summary>
	/// ネガティブURL.
	/// </summary>
	public string negativeURL;
	
	/// <summary>
	/// 確率.
	/// </summary>
	public int percent;
	
	/// <summary>
	/// インタースティシャル.
	/// </summary>
	public int interstitial;
	#endregion
	
	/// <summary>
	/// スタート.
	/// </summary>
	void Start() {
		base.Start();
		if( UserDataManager.GetCountry().ToLower() == "jp" ){
			operation = WWWGetManager.Create( URL_JP, Success, Failure );
		} else {
			operation = WWWGetManager.Create( URL, Success, Failure );
		}

		operation.Start();
	}
	
	/// <summary>
	/// 更新.
	/// </summary>
	void Update() {
		// With ExecuteInEditMode this also runs outside play mode, so the button defaults are
		// filled in there too.
		base.Update();

		if( positiveGameObject == null ) {
			positiveGameObject = gameObject;
		}
		
		if( neutralGameObject == null ) {
			neutralGameObject = gameObject;
		}

		if( negativeGameObject == null ) {
			negativeGameObject = gameObject;
		}

		if( string.IsNullOrEmpty( positiveMethod ) ) {
			positiveMethod = Name.Positive;
		}
		
		if( string.IsNullOrEmpty( neutralMethod ) ) {
			neutralMethod = Name.Neutral;
		}

		if( string.IsNullOrEmpty( negativeMethod ) ) {
			negativeMethod = Name.Negative;
		}
	}
	
	/// <summary>
	/// 成功したら.
	/// </summary>
	void Success() {
		if( operation.www == null || string.IsNullOrEmpty( operation.www.text ) ) {
			return;
		}
		
		// The text is read as comma-separated key and value pairs, two tokens at a time. Empty
		// tokens are kept so positions stay paired, values cannot contain commas, and an odd
		// trailing token is ignored. Example: Title,Hello,Percent,30 sets title to Hello and
		// percent to 30.
		string[] contents = operation.www.text.Split( new string[] { Split }, System.StringSplitOptions.None );
		for( int i = 1; i < contents.Length; i += 2 ) {

			if( string.IsNullOrEmpty( contents[ i - 1 ] ) ) { continue; }
			
			if( contents[ i - 1 ] == Type.Title.ToString() ) {

				title = contents[ i ];

			} else if( contents[ i - 1 ] == Type.Body.ToString() ) {

				text = contents[ i ];

			} else if( contents[ i - 1 ] == Type.PositiveText.ToString() ) {

				positiveText = contents[ i ];

			} else if( contents[ i - 1 ] == Type.PositiveURL.ToString() ) {

				positiveURL = contents[ i ];

			} else if( contents[ i - 1 ] == Type.NeutralText.ToString() ) {

				neutralText = contents[ i ];
				
			} else if( contents[ i - 1 ] == Type.NeutralURL.ToString() ) {

				neutralURL = contents[ i ];

			} else if( contents[ i - 1 ] == Type.NegativeText.ToString() ) {

				negativeText = contents[ i ];

			} else if( contents[ i - 1 ] == Type.NegativeURL.ToString() ) {

				negativeURL = contents[ i ];

			} else if( contents[ i - 1 ] == Type.Percent.ToString() ) {

				// int.Parse throws on a non-numeric value, which ends Success before the dialog
				// can open.
				percent = int.Parse( contents[ i ] );

			} else if( contents[ i - 1 ] == Type.Interstitial.ToString() ) {

				interstitial = int.Parse( contents[ i ] );
			}
		}

		int maxValue = 101;
		// Random.Range with ints excludes its upper bound, so the roll is 1 to 100: percent 30
		// opens the dialog on 30 of 100 rolls, 0 never opens it, and 100 always does.
		if( UnityEngine.Random.Range( 1, maxValue ) <= percent ) {
			Open();
		}
	}
	
	/// <summary>
	/// 失敗したら.
	/// </summary>
	void Failure() {
		Debug.Log( string.Empty );
	}
	
	/// <summary>
	/// ポジティブURL移動.
	/// </summary>
	void Positive() {
		if( string.IsNullOrEmpty( positiveURL ) ) { return; }
		Application.OpenURL( positiveURL );
	}
	
	/// <summary>
	/// ニュートラルURL移動.
	/// </summary>
	void Neutral() {
		if( string.IsNullOrEmpty( neutralURL ) ) { return; }
		Application.OpenURL( neutralURL );
	}
	
	/// <summary>
	/// ネガティブURL移動.
	/// </summary>
	void Negative() {
		if( string.IsNullOrEmpty( negativeURL ) ) { return; }
		Application.OpenURL( negativeURL );
	}
}
