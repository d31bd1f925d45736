/*
 * Holds an AsterManager reference and title button names; its click, page-finish and enable
 * handlers have empty bodies, so calls to them have no effect.
 */
using UnityEngine;
using ObveZa.Android.Ad;

public class TitleManager : MonoBehaviour
{
    public AsterManager aster;

    public class ButtonName
    {
        public const string Play = "Play";
        public const string Ranking = "Ranking";
        public const string More = "More";
    }

	#region Event

    void OnClick( TouchUtility touch )
    {
    }

    private void FinishMorePage()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
	#endregion
}
