using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The Main scene's hub: every script reaches the others, the shared UI and the game state
/// through these fields.
/// </summary>
public class GOR : MonoBehaviour {

	public ISE ISE;
	public SYS SYS;
	public POL POL;
	public MAP MAP;
	public IniMain IniMain;
	public HistoryMain HistoryMain;
	public AIOperation AIOperation;
	public AIWar AI_War;
	public AIComplete AIComplete;
	public Observe Observe;
	public GUIGlobalMap GUIGlobalMap;
	public GUIPolicy GUIPolicy;
	public LangSystem LangSystem;
	public LangHistory LangHistory;
	public ADU ADU;
	public ADG ADG;

	public AudioSource[] BGM;
	public GameObject goPtc_explode_01;
	public GameObject[] btnHelpPoint;
	public GameObject goColFullScreen;
	public GameObject goRewardedADBtn;
	public Image img_playerFlag;
	public Sprite[] img_allFlag;
	public Image img_playerAllianceFlag;
	public Sprite[] img_allianceFlag;
	public Text text_playerDate;
	public Text text_playerMoney;
	public GameObject ui_msgHistory;
	public Text text_msgHistory;
	public GameObject ui_msgPolicyInfo;
	public Text text_msgPolicyInfo;
	public GameObject ui_situation;
	public GameObject ui_situation_main;
	public RectTransform ui_situation_mainRectT;
	public GameObject pre_situation_con;
	public Texture2D mapTopographic;

	public int iGameMode;
	public int iPlayerCountryID;
	public int iL;
	// Attack power by Level (index 1 to 5) of each service: Army, Armor, Air Force, Warship, Submarine.
	public string[] g_sArmyAPower;
	public string[] g_sArmyRPower;
	public string[] g_sArmyFPower;
	public string[] g_sArmyNPower;
	public string[] g_sArmySPower;

	public void GORInitialize()
	{
		iGameMode = PlayerPrefs.GetInt ("GameMode", 0);
		iPlayerCountryID = PlayerPrefs.GetInt ("PlayerCountryID", 0);
		// As in IniStart, languages above 12 read the database in column 0.
		iL = PlayerPrefs.GetInt ("Language", 0);
		if (iL > 12)
		{
			iL = 0;
		}
		g_sArmyAPower = ArmsPower ("Army");
		g_sArmyRPower = ArmsPower ("Armor");
		g_sArmyFPower = ArmsPower ("Air Force");
		g_sArmyNPower = ArmsPower ("Warship");
		g_sArmySPower = ArmsPower ("Submarine");
	}

	string[] ArmsPower(string sServices)
	{
		string[] sPower = new string[6];
		ISE.DBCR ("SELECT Level,Power FROM Armament where Services0=?", sServices);
		while (ISE.dbReader.Read ())
		{
			sPower [ISE.dbReader.GetInt16 (ISE.dbReader.GetOrdinal ("Level"))] = ISE.dbReader ["Power"].ToString ();
		}
		return sPower;
	}
}
