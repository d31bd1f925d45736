using UnityEngine;

/// <summary>
/// プログレスバー
/// </summary>
public class ProgressBar : MonoBehaviour
{
    /// <summary>
    /// Rotation in turns per second; a negative value turns the spinner clockwise.
    /// </summary>
    public const float SPEED = -1.0f;

    private float speed;
    private bool start;
    private GameObject parent;

    #region 初期化
	/// <summary>
	/// Awake()
	/// </summary>
	private void Awake()
    {
	}

	/// <summary>
	/// Start()
	/// </summary>
	private void Start()
    {
        this.parent = this.transform.parent.gameObject;
        this.start = true;
        this.speed = SPEED;
    }
    #endregion

    #region Update
	/// <summary>
	/// Update()
	/// </summary>
	private void Update()
    {
        if ( this.start )
        {
            // Uses the constant SPEED, not the field speed, so InitStart and Finish do not change
            // the direction.
            this.gameObject.transform.eulerAngles = new Vector3( 0, 0, this.gameObject.transform.eulerAngles.z + Time.deltaTime * 360 * SPEED );
        }
	}

	/// <summary>
	/// OnEnable()
	/// </summary>
	private void OnEnable()
    {
	}
    #endregion

    #region Method
    /// <summary>
    /// プログレスバーの停止
    /// </summary>
    public void Stop()
    {
        this.start = false;
    }


    /// <summary>
    /// プログレスバーの再開
    /// </summary>
    public void ReStart()
    {
        this.start = true;
    }

    /// <summary>
    /// プログレスバーのスタート
    /// </summary>
    public void InitStart()
    {
        this.speed = 1;
        this.start = true;
    }

    /// <summary>
    /// プログレスバーの完了
    /// </summary>
    public void Finish()
    {
        this.speed = 1;
        this.start = false;
    }
    #endregion
}
