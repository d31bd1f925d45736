/*
 * Shows a scrollable ranking list built either from scores kept in PlayerPrefs or from a web
 * request, and stores the local top scores and the player name. Update runs a per-frame state
 * machine on mode. OnEnable resets it to Init, ChangeRanking picks LoadWorld or LoadLocal, the
 * Load step fills worldWeb or localData, the Set step clones indexMaterial into rows kept in
 * index, and None then only saves name edits. Button clicks reach OnClick, which changes period or
 * area and restarts the cycle. The static score and name helpers need no instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx.Json;

public class RankingManager : MonoBehaviour
{
    /// <summary>
    /// Used by LoadName when no name has been saved, and so also sent with world requests in that
    /// case.
    /// </summary>
    public const string DEFAULT_NAME = "Player";
    /// <summary>
    /// Fixed length of the stored local score array; SaveLocalScore pads or cuts the array to this
    /// size, so the slots after the last score are null.
    /// </summary>
    public const int RANKING_MAX = 100;

    /// <summary>
    /// Text field the player edits; the None step compares it with oldName every frame.
    /// </summary>
    public UIInput name;
    /// <summary>
    /// Last name saved or loaded, kept equal to name.text so that None writes to PlayerPrefs only
    /// when the text actually changes.
    /// </summary>
    public string oldName;

    /// <summary>
    /// Template row cloned once per ranking entry; the pivot's parent is the container that
    /// Utility.SetVerticalSort is called on.
    /// </summary>
    public RankingIndex indexMaterial;
    public GameObject indexMaterialPivot;

    /// <summary>
    /// Loading indicator, shown when a world request starts and hidden when a Set step ends or the
    /// request fails.
    /// </summary>
    public GameObject load;
    /// <summary>
    /// Overlays grouped by the name of their grandparent object (Daily, Weekly, Monthly, All,
    /// Local, World) and toggled by ChangeCover.
    /// </summary>
    public List<GameObject> cover;
    public List<UISprite> mark;

    /// <summary>
    /// A null value tells LoadWorld to start a new request, so ChangeRanking and Retry clear it
    /// before switching to LoadWorld.
    /// </summary>
    public WebBean worldWeb;
    public WebBean registWeb;
    public RankingData localData;

    /// <summary>
    /// Rows created by the Set steps; each reload first passes this list through Utility.ListClean.
    /// </summary>
    public List<GameObject> index;
    /// <summary>
    /// Error dialog opened by a failed world load and closed by Retry or GiveUp.
    /// </summary>
    public GameObject message;
    public UIDraggablePanel view;

    private static Dictionary<string, int> bk;

    /// <summary>
    /// Current step of the Update state machine; each step method sets the next value itself.
    /// </summary>
    public Mode mode = Mode.Init;
    public Period period = Period.Daily;
    public Area area = Area.Local;
    /// <summary>
    /// Key sent to WebUtility.GetRanking; SetCategory derives it from period after every click.
    /// </summary>
    public string category = "today";

    /// <summary>
    /// Steps run by Update: Load steps fetch data, Set steps build rows, and None waits for input.
    /// </summary>
    public enum Mode
    {
        None,
        Init,
        LoadWorld,
        SetWorld,

        LoadLocal,
        SetLocal,

        LoadRegist,
        SetRegist,
    }

    /// <summary>
    /// Period.None has no button and no case in SetCategory, so it would leave category unchanged.
    /// </summary>
    public enum Period
    {
        None,
        Daily,
        Weekly,
        Monthly,
        All,
    }

    public enum Area
    {
        None,
        Local,
        World,
    }

    /// <summary>
    /// Re-enabling the object rebuilds the whole list, starting on the next Update.
    /// </summary>
    private void OnEnable()
    {
        this.mode = Mode.Init;
    }

    void Update()
    {
        // One step method runs per frame, so a mode change made inside a step takes effect on the
        // following frame.
        switch ( this.mode )
        {
            case Mode.None:
                this.None();
                break;

            case Mode.Init:
                this.Init();
                break;

            case Mode.LoadWorld:
                this.LoadWorld();
                break;

            case Mode.SetWorld:
                this.SetWorld();
                break;

            case Mode.LoadLocal:
                this.LoadLocal();
                break;

            case Mode.SetLocal:
                this.SetLocal();
                break;


            case Mode.LoadRegist:
                this.LoadRegist();
                break;

            case Mode.SetRegist:
                this.SetRegist();
                break;
        }
    }

    #region Mode = None
    /// <summary>
    /// Idle step: writes the name to PlayerPrefs once for each change of the input text.
    /// </summary>
    private void None()
    {
        if ( this.oldName != this.name.text )
        {
            SaveName( this.name.text );
            this.oldName = this.name.text;
        }
    }
    #endregion

    #region Mode = Init
    private void Init()
    {
        // Init runs only once per enable, because ChangeRanking below moves mode on to a Load
        // step.
        this.index = Utility.ListClean( this.index );
        Utility.SetVerticalSort( this.indexMaterialPivot.transform.parent.gameObject );

        // LoadName falls back to DEFAULT_NAME, so the field is not left empty after Init.
        this.name.text = LoadName();

        this.ChangeRanking();

        // Set after loading so that the None step does not at once save the name it has just read.
        this.oldName = this.name.text;
    }
    #endregion

    #region Mode = LoadWorld
    /// <summary>
    /// Polled every frame. The first call, while worldWeb is null, shows the loader, clears old
    /// rows and starts the request; later calls only check for completion. A finished request that
    /// reports neither success nor error keeps this step polling.
    /// </summary>
    private void LoadWorld()
    {
        if ( this.worldWeb == null )
        {
            this.load.SetActive( true );

            this.index = Utility.ListClean( this.index );
            Utility.SetVerticalSort( this.indexMaterialPivot.transform.parent.gameObject );

            // Sends the name saved in PlayerPrefs rather than name.text, together with the
            // category current at this moment.
            this.worldWeb = WebUtility.GetRanking( this.category, LoadName() );
        }

        if ( this.worldWeb != null && this.worldWeb.GetIsFinish() )
        {
            // 成功
            if ( this.worldWeb != null && this.worldWeb.GetIsSuccess() )
            {
                this.mode = Mode.SetWorld;
            }

            // 失敗
            if ( this.worldWeb != null && this.worldWeb.GetIsError() )
            {
                // On error the dialog grows to full size and the machine idles until Retry or
                // GiveUp.
                this.Open( this.message, Vector3.one );
                this.mode = Mode.None;

                this.load.SetActive( false );
            }
        }
    }
    /// <summary>
    /// Builds the rows from the finished request, then resets the scroll view, hides the loader and
    /// returns to None, even when the receiver or its list is null.
    /// </summary>
    private void SetWorld()
    {
        if ( this.worldWeb != null )
        {
            Receiver receiver = this.worldWeb.GetReceiver();

            if ( receiver != null && receiver.list_rank != null )
            {
                // The rank shown comes from the array position i+1, not from the data; a null
                // entry keeps its slot, so with a null at index 1 the rows read 1st and 3rd.
                for ( int i = 0; i < receiver.list_rank.Length; ++i )
                {
                    if ( receiver.list_rank[i] != null )
                    {
                        GameObject indexObject = Utility.CopyGameObject( this.indexMaterial.gameObject );
                        indexObject.SetActive( true );
                        indexObject.name = Utility.StringUnion( new string[] { "Index", ( i + 1 ).ToString() } );
                        // Each clone sits i*0.0001 units below the template, for example 0.0099
                        // lower for the 100th row.
                        indexObject.transform.localPosition += Vector3.down * i * 0.0001f;
                        indexObject.transform.localScale = Vector3.one;

                        RankingIndex rankingIndex = indexObject.GetComponent<RankingIndex>();
                        if ( rankingIndex != null )
                        {
                            // 1, 2 and 3 in the last place take "st", "nd" and "rd" (21st, 22nd), but
                            // 11, 12 and 13 take "th" like every other number.
                            int number = i + 1;
                            if ( number % 10 == 1 && number % 100 != 11 )
                            {
                                rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "st" } );
                            }
                            else if ( number % 10 == 2 && number % 100 != 12 )
                            {
                                rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "nd" } );
                            }
                            else if ( number % 10 == 3 && number % 100 != 13 )
                            {
                                rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "rd" } );
                            }
                            else
                            {
                                rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "th" } );
                            }
                            rankingIndex.point.text = Utility.StringUnion( new string[] { receiver.list_rank[i].userPoint.ToString(), "pt" } );
                            rankingIndex.name.text = receiver.list_rank[i].userName;
                            rankingIndex.country.text = receiver.list_rank[i].countryCode;
                            rankingIndex.date.text = receiver.list_rank[i].insertTime;
                            // The flag sprite name is the lower-cased country code, so "JP"
                            // selects the sprite "jp".
                            rankingIndex.flag.spriteName = receiver.list_rank[i].countryCode.ToLower();
                        }

                        this.index.Add( indexObject );
                    }
                }

                // The pivot is active only for the sort call and is hidden again afterwards.
                this.indexMaterialPivot.SetActive( true );
                Utility.SetVerticalSort( this.indexMaterialPivot.transform.parent.gameObject );
                this.indexMaterialPivot.SetActive( false );
            }
        }

        // Puts the scroll view back at its local origin and has clipping recomputed for the new
        // rows.
        this.view.gameObject.transform.localPosition = Vector3.zero;
        this.view.repositionClipping = true;

        this.load.SetActive( false );
        this.mode = Mode.None;
    }
    #endregion

    #region Mode = LoadLocal
    /// <summary>
    /// PlayerPrefsUtility.Load returns its data directly, so this step finishes in one frame and
    /// moves straight to SetLocal.
    /// </summary>
    private void LoadLocal()
    {
        this.index = Utility.ListClean( this.index );
        Utility.SetVerticalSort( this.indexMaterialPivot.transform.parent.gameObject );

        this.localData = LoadLocalScore();

        this.mode = Mode.SetLocal;
    }
    /// <summary>
    /// Same row building as SetWorld, but from the saved array; because that array is padded with
    /// null up to RANKING_MAX, only the filled slots become rows.
    /// </summary>
    private void SetLocal()
    {
        if ( this.localData != null && localData.data != null )
        {
            for ( int i = 0; i < localData.data.Length; ++i )
            {
                if ( localData.data[i] != null )
                {
                    GameObject indexObject = Utility.CopyGameObject( this.indexMaterial.gameObject );
                    indexObject.SetActive( true );
                    indexObject.name = Utility.StringUnion( new string[] { "Index", ( i + 1 ).ToString() } );
                    indexObject.transform.localPosition += Vector3.down * i * 0.0001f;
                    indexObject.transform.localScale = Vector3.one;

                    RankingIndex rankingIndex = indexObject.GetComponent<RankingIndex>();
                    if ( rankingIndex != null )
                    {
                        // For example 22 gives "22nd", while 112 gives "112th" because 112 % 100
                        // is 12.
                        int number = i + 1;
                        if ( number % 10 == 1 && number % 100 != 11 )
                        {
                            rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "st" } );
                        }
                        else if ( number % 10 == 2 && number % 100 != 12 )
                        {
                            rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "nd" } );
                        }
                        else if ( number % 10 == 3 && number % 100 != 13 )
                        {
                            rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "rd" } );
                        }
                        else
                        {
                            rankingIndex.number.text = Utility.StringUnion( new string[] { number.ToString(), "th" } );
                        }
                        // Points are stored as text, so they are joined to "pt" without
                        // conversion.
                        rankingIndex.point.text = Utility.StringUnion( new string[] { localData.data[i].point, "pt" } );
                        rankingIndex.name.text = localData.data[i].name;
                        rankingIndex.country.text = localData.data[i].country;
                        rankingIndex.date.text = localData.data[i].date;
                        rankingIndex.flag.spriteName = localData.data[i].country.ToLower();
                    }

                    this.index.Add( indexObject );
                }
            }

            this.indexMaterialPivot.SetActive( true );
            Utility.SetVerticalSort( this.indexMaterialPivot.transform.parent.gameObject );
            this.indexMaterialPivot.SetActive( false );
        }


        this.view.gameObject.transform.localPosition = Vector3.zero;
        this.view.repositionClipping = true;

        // LoadLocal never shows the loader, but hiding it here also clears it when the player
        // switches to Local while a world load is pending.
        this.load.SetActive( false );
        this.mode = Mode.None;
    }
    #endregion
    
    #region Mode = LoadRegist
    private void LoadRegist()
    {
    }
    #endregion

    #region Mode = SetRegist
    private void SetRegist()
    {
    }
    #endregion


    #region Method
    /// <summary>
    /// Only sets the next mode and refreshes the tab visuals; loading starts on the next Update.
    /// Clearing worldWeb forces a new request instead of reusing a finished one. Area None leaves
    /// the mode unchanged.
    /// </summary>
    private void ChangeRanking()
    {
        if ( this.area == Area.World )
        {
            this.worldWeb = null;
            this.mode = Mode.LoadWorld;
        }
        else if ( this.area == Area.Local )
        {
            this.mode = Mode.LoadLocal;
        }

        this.ChangeCover();

        this.ChangeMark();
    }

    /// <summary>
    /// For each cover, the one for the current period is hidden, then the one for the current area.
    /// With area World and period Weekly, the Weekly and World covers are hidden, the rest shown,
    /// and every collider is off. With area Local, period is ignored: every cover except Local is
    /// shown.
    /// </summary>
    private void ChangeCover()
    {
        if ( this.cover == null )
        {
            return;
        }

        for ( int i = 0; i < this.cover.Count; ++i )
        {
            if ( this.cover[i] != null )
            {
                BoxCollider collider = this.cover[i].GetComponent<BoxCollider>();

                bool active = true;
                switch ( this.period )
                {
                    case Period.Daily:
                    if ( this.cover[i].transform.parent.parent.name == "Daily" )
                    {
                        active = false;
                    }
                    break;

                    case Period.Weekly:
                    if ( this.cover[i].transform.parent.parent.name == "Weekly" )
                    {
                        active = false;
                    }
                    break;

                    case Period.Monthly:
                    if ( this.cover[i].transform.parent.parent.name == "Monthly" )
                    {
                        active = false;
                    }
                    break;

                    case Period.All:
                    if ( this.cover[i].transform.parent.parent.name == "All" )
                    {
                        active = false;
                    }
                    break;
                }

                // Under Local, every period cover is forced back on, and colliders are enabled on
                // all covers except the one under World.
                if ( this.area == Area.Local )
                {
                    active = true;

                    if ( collider != null && this.cover[i].transform.parent.parent.name != "World" )
                    {
                        collider.enabled = true;
                    }
                }
                else
                {
                    if ( collider != null )
                    {
                        collider.enabled = false;
                    }
                }

                switch ( this.area )
                {
                    case Area.Local:
                    if ( this.cover[i].transform.parent.parent.name == "Local" )
                    {
                        active = false;
                    }
                    break;


                    case Area.World:
                    if ( this.cover[i].transform.parent.parent.name == "World" )
                    {
                        active = false;
                    }
                    break;
                }

                if ( active )
                {
                    this.cover[i].SetActive( true );
                }
                else
                {
                    this.cover[i].SetActive( false );
                }
            }
        }
    }

    /// <summary>
    /// Gives each mark the "_1" sprite of its grandparent group, then the "_2" sprite for the group
    /// of the current period; a mark under any other name gets an empty sprite name.
    /// </summary>
    private void ChangeMark()
    {
        if ( this.mark == null )
        {
            return;
        }

        for ( int i = 0; i < this.mark.Count; ++i )
        {
            if ( this.mark[i] != null )
            {
                string text = string.Empty;

                if ( this.mark[i].transform.parent.parent.name == "Daily" )
                {
                    text = Utility.StringUnion( new string[] { "block_1_1" } );
                }
                else if ( this.mark[i].transform.parent.parent.name == "Weekly" )
                {
                    text = Utility.StringUnion( new string[] { "block_4_1" } );
                }
                else if ( this.mark[i].transform.parent.parent.name == "Monthly" )
                {
                    text = Utility.StringUnion( new string[] { "block_3_1" } );
                }
                else if ( this.mark[i].transform.parent.parent.name == "All" )
                {
                    text = Utility.StringUnion( new string[] { "block_5_1" } );
                }

                switch ( this.period )
                {
                    case Period.Daily:
                    if ( this.mark[i].transform.parent.parent.name == "Daily" )
                    {
                        text = Utility.StringUnion( new string[] { "block_1_2" } );
                    }
                    break;

                    case Period.Weekly:
                    if ( this.mark[i].transform.parent.parent.name == "Weekly" )
                    {
                        text = Utility.StringUnion( new string[] { "block_4_2" } );
                    }
                    break;

                    case Period.Monthly:
                    if ( this.mark[i].transform.parent.parent.name == "Monthly" )
                    {
                        text = Utility.StringUnion( new string[] { "block_3_2" } );
                    }
                    break;

                    case Period.All:
                    if ( this.mark[i].transform.parent.parent.name == "All" )
                    {
                        text = Utility.StringUnion( new string[] { "block_5_2" } );
                    }
                    break;
                }

                this.mark[i].spriteName = text;
            }
        }
    }

    /// <summary>
    /// Maps the period to the category text the world request sends; Period.None keeps the previous
    /// category.
    /// </summary>
    private void SetCategory()
    {
        switch ( this.period )
        {
            case Period.Daily:
            this.category = "today";
            break;

            case Period.Weekly:
            this.category = "weekly";
            break;

            case Period.Monthly:
            this.category = "monthly";
            break;

            case Period.All:
            this.category = "all";
            break;
        }
    }

    /// <summary>
    /// Activates target first, so it is visible while it scales to the given local scale over 0.5
    /// s.
    /// </summary>
    private void Open( GameObject target, Vector3 scale )
    {
        target.SetActive( true );

        Hashtable parameter = new Hashtable();
        parameter.Add( "islocal", true );
        parameter.Add( "x", scale.x );
        parameter.Add( "y", scale.y );
        parameter.Add( "z", scale.z );
        parameter.Add( "time", 0.5f );
        iTween.ScaleTo( target, parameter );
    }

    /// <summary>
    /// Waits 0.5 s, shrinks target to zero over 0.5 s, then calls CloseHandler on this object;
    /// target stays active until then.
    /// </summary>
    private void Close( GameObject target )
    {
        Hashtable parameter = new Hashtable();
        parameter.Add( "islocal", true );
        parameter.Add( "delay", 0.5f );
        parameter.Add( "x", 0f );
        parameter.Add( "y", 0f );
        parameter.Add( "z", 0f );
        parameter.Add( "time", 0.5f );
        parameter.Add( "oncomplete", "CloseHandler" );
        parameter.Add( "oncompletetarget", this.gameObject );
        iTween.ScaleTo( target, parameter );
    }

    /// <summary>
    /// Hides message whichever target Close was given.
    /// </summary>
    private void CloseHandler()
    {
        this.message.SetActive( false );
    }
    #endregion

    #region Static Method
    /// <summary>
    /// Returns the request object from WebUtility.InsertRanking without waiting for it.
    /// </summary>
    public static WebBean RegistScoreServer( string name, int point, int level )
    {
        return WebUtility.InsertRanking( name, point, level );
    }
    #endregion

    #region Event
    /// <summary>
    /// Receives the clicked TouchUtility through SendMessage; touch.name defaults to the button
    /// object's name, so the cases rely on objects being named like the ButtonName values.
    /// </summary>
    private void OnClick( TouchUtility touch )
    {
        if ( touch == null )
        {
            return;
        }

        switch ( touch.name )
        {
            case ButtonName.Daily:
            this.period = Period.Daily;
            this.ChangeRanking();
            break;

            case ButtonName.Weekly:
            this.period = Period.Weekly;
            this.ChangeRanking();
            break;

            case ButtonName.Monthly:
            this.period = Period.Monthly;
            this.ChangeRanking();
            break;

            case ButtonName.All:
            this.period = Period.All;
            this.ChangeRanking();
            break;

            case ButtonName.Local:
            this.area = Area.Local;
            this.ChangeRanking();
            break;

            case ButtonName.World:
            this.area = Area.World;
            this.ChangeRanking();
            break;

            // Clearing worldWeb makes LoadWorld send a fresh request while the dialog closes.
            case ButtonName.Retry:
            this.Close( this.message );

            this.worldWeb = null;
            this.mode = Mode.LoadWorld;
            break;

            case ButtonName.GiveUp:
            this.Close( this.message );

            // Leaves any existing rows in place and idles.
            this.mode = Mode.None;
            break;



            case ButtonName.Regist:
            // Saves the current field text at once instead of waiting for the None step.
            SaveName( this.name.text );
            break;
        }

        // This runs after the switch; ChangeRanking only sets the mode, so the request made on the
        // next frame already sends the new period's category.
        this.SetCategory();
    }

    /// <summary>
    /// Inserts a score into the stored array, which is kept in descending point order, and saves
    /// the array. The result is false on a failed insert or save, and true when the score does not
    /// place.
    /// </summary>
    public static bool SaveLocalScore( string name, string point, string date, string country )
    {
        RankingData previous = LoadLocalScore();

        // First save: a one-entry array padded with null to RANKING_MAX.
        if ( previous == null || previous.data == null || previous.data.Length <= 0 )
        {
            previous = new RankingData();
            previous.data = new RankingData.Index[] { new RankingData.Index( name, point, "1", date, country ) };
            Array.Resize<RankingData.Index>( ref previous.data, RANKING_MAX );
            return PlayerPrefsUtility.Save( PlayerPrefsUtility.Key.LocalScore, previous );
        }

        // int.Parse throws FormatException on text that is not an integer, for both the new point
        // and stored points.
        int addPoint = int.Parse( point );
        int insertIndex = -1;
        // Scans from the last slot upwards and stops at the first stored score strictly higher
        // than the new one; null slots and lower or equal scores move insertIndex up. With 500,
        // 300 and nulls, adding 400 gives index 1, and equal scores place the new one above them.
        for ( int i = previous.data.Length - 1; i >= 0; --i )
        {
            if ( previous.data[i] != null )
            {
                int dataPoint = int.Parse( previous.data[i].point );
                if ( dataPoint > addPoint )
                {
                    break;
                }
            }

            insertIndex = i;
        }

        // -1 means the last slot already holds a higher score, so nothing is written.
        if ( insertIndex == -1 )
        {
            return true;
        }

        // The stored rank number is insertIndex+1, and the ranks of entries pushed down are not
        // updated.
        RankingData.Index[] switchPoint = Utility.InsertCollection<RankingData.Index>( insertIndex, new RankingData.Index( name, point, ( insertIndex + 1 ).ToString(), date, country ), previous.data );
        // Cutting to RANKING_MAX drops the lowest entry when the array was full.
        Array.Resize<RankingData.Index>( ref switchPoint, RANKING_MAX );

        if ( previous.data.Length < switchPoint.Length )
        {
            Array.Resize<RankingData.Index>( ref previous.data, switchPoint.Length );
        }

        if ( switchPoint == null )
        {
            return false;
        }

        try
        {
            previous.data = switchPoint;
        }
        catch ( FormatException )
        {
            Debug.LogError( string.Empty );
            return false;
        }

        return PlayerPrefsUtility.Save( PlayerPrefsUtility.Key.LocalScore, previous );
    }
    #endregion

    #region public static RankingData LoadLocalScore()
    /// <summary>
    /// Reads the array that SaveLocalScore writes under Key.LocalScore.
    /// </summary>
    public static RankingData LoadLocalScore()
    {
        return PlayerPrefsUtility.Load<RankingData>( PlayerPrefsUtility.Key.LocalScore );
    }
    #endregion

    #region public static bool SaveName( string name )
    public static bool SaveName( string name )
    {
        return PlayerPrefsUtility.Save( PlayerPrefsUtility.Key.Name, name );
    }
    #endregion

    #region public static string LoadName()
    /// <summary>
    /// Returns DEFAULT_NAME when the stored value is null or empty.
    /// </summary>
    public static string LoadName()
    {
        string str = PlayerPrefsUtility.Load<string>( PlayerPrefsUtility.Key.Name );

        if ( string.IsNullOrEmpty( str ) )
        {
            str = DEFAULT_NAME;
        }

        return str;
    }
    #endregion

    /// <summary>
    /// Compared with TouchUtility.name in OnClick, and with grandparent names in ChangeCover and
    /// ChangeMark.
    /// </summary>
    public class ButtonName
    {
        public const string Daily = "Daily";
        public const string Weekly = "Weekly";
        public const string Monthly = "Monthly";
        public const string All = "All";
        public const string Local = "Local";
        public const string World = "World";
        public const string Regist = "Regist";
        public const string Retry = "Retry";
        public const string GiveUp = "GiveUp";
    }

    /// <summary>
    /// Stored form of the local ranking: data holds up to RANKING_MAX entries in descending point
    /// order, followed by null slots.
    /// </summary>
    public class RankingData
    {
        public Index[] data;

        public class Index
        {
            public string name;
            /// <summary>
            /// Kept as text and parsed with int.Parse when scores are compared.
            /// </summary>
            public string point;
            /// <summary>
            /// SetLocal displays the array position, not this value.
            /// </summary>
            public string number;
            public string date;
            public string country;

            public Index()
            {
            }

            public Index( string name, string point, string number, string date, string country )
            {
                this.name = name;
                this.point = point;
                this.number = number;
                this.date = date;
                this.country = country;
            }
        }
    }
}
