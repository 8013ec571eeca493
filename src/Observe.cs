/*
 * Holds the objects of the watch-only panel, which ObserveIni resets.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The watch-only panel of mode 2 (no player country).
/// </summary>
public class Observe : MonoBehaviour {

	public GameObject ui_Menu;
	public GameObject ui_MsgObserve;
	public GameObject ui_btnBottomOBSStop;
	public Text text_OBSPclicy;
	public Text text_OBSDate;
	public Image img_btnGlobalMap;
	public GameObject[] ui_GlobalMap;
	public GameObject ui_GlobalMapFlag;

	/// <summary>
	/// Shows the menu and hides the observe message and its stop button.
	/// </summary>
	public void ObserveIni()
	{
		ui_Menu.SetActive (true);
		ui_MsgObserve.SetActive (false);
		ui_btnBottomOBSStop.SetActive (false);
	}
}
