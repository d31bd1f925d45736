/*
 * Turns a UI click into either a scene change or a message to configured objects. It supports an
 * optional click-count limit and a one-shot click flag that callers can poll.
 */
using UnityEngine;

public class TouchUtility : MonoBehaviour {

    //==========================================
    // 変数
    //==========================================
    public int index;
    public string name;
    public SceneManager.Scene scene;
    bool isClick;
    /// <summary>
    /// Remaining clicks: a negative value means unlimited, zero ignores clicks, and a positive
    /// value counts down, so with 2 the third click is ignored.
    /// </summary>
    public int limit = -1;

    [System.Serializable]
    public class SendGameObject
    {
        public GameObject gameObject;
        public string methodName = "OnClick";

        public SendGameObject( GameObject gameObject, string methodName )
        {
            this.gameObject = gameObject;
            this.methodName = methodName;
        }
    }
    /// <summary>
    /// The default single entry has a null object, so nothing is sent until a target is assigned.
    /// </summary>
    public SendGameObject[] sendGameObject = new SendGameObject[]{ new SendGameObject( null, "OnClick" ) };

    //==========================================
    // Method
    //==========================================
    #region GetClick よばれたかるチェック
    public bool GetClick()
    {
        // Reads and clears the flag, so each click is reported only to the first caller that polls
        // after it.
        bool isClick_ = isClick;
        isClick = false;
        return isClick_;
    }
    #endregion

    #region OnClick用
    void OnClick()
    {
        if ( limit == 0 )
        {
            return;
        }

        if ( limit > 0 )
        {
            limit--;
        }

        isClick = true;

        // A set scene takes priority: the click changes scene and no sendGameObject target is
        // notified.
        if ( this.scene != SceneManager.Scene.None )
        {
            Global.scene.SceneChange( this.scene );
        }
        else
        {
            if ( this.sendGameObject != null )
            {
                for ( int i = 0; i < this.sendGameObject.Length; ++i )
                {
                    if ( this.sendGameObject[i] != null && this.sendGameObject[i].gameObject && !string.IsNullOrEmpty( this.sendGameObject[i].methodName ) )
                    {
                        // Passes this component as the argument so receivers can switch on name;
                        // DontRequireReceiver avoids an error when no method matches.
                        this.sendGameObject[i].gameObject.SendMessage( this.sendGameObject[i].methodName, this, SendMessageOptions.DontRequireReceiver );
                    }
                }
            }
        }
    }
    #endregion

    void Awake()
    {
        isClick = false;

        // An empty name falls back to the object's name, which callers such as RankingManager
        // match against.
        if ( string.IsNullOrEmpty( this.name ) )
        {
            this.name = this.gameObject.name;
        }
    }
}
