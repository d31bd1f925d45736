/*
 * Stores the most recently awakened instance in a static field and returns it as a plain Object,
 * which is null before any Awake.
 */
using UnityEngine;

/// <summary>
/// UnityObjectシングルトン
/// </summary>
public class UnityObjectSingleton : MonoBehaviour {

    private static Object instance;

    #region GetInstance Singletonインスタンス取得
    public static Object GetInstance()
    {
        return instance;
    }
    #endregion

    #region Awake Singletonインスタンス取得
    void Awake()
    {
        instance = this;
    }
    #endregion
}
