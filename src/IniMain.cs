/*
 * Sets up the main scene: opens the database through ISE, initializes GOR, and restores help
 * markers, music and the colonial panel from PlayerPrefs. It then loads the player's country
 * state. IniDataPlay must run before the final ExeEven call, because it fills text_playerDate with
 * the "YYYY - MM" string that HistoryMain matches. A player country with no row switches the scene
 * to observer mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Data.Common;

public class IniMain : MonoBehaviour {

	public GOR GOR;
	public GameObject goColonialManage;

	void Start()
	{
		GOR.ISE.DBConnection ();
		GOR.goPtc_explode_01.SetActive (false);
		GOR.GORInitialize ();

		int im = PlayerPrefs.GetInt ("GameHelp", 0);
		if (im == 1)
		{
			for (int i = 0; i < GOR.btnHelpPoint.Length; i++)
			{
				GOR.btnHelpPoint [i].SetActive (true);
			}
		}


		// GameMusic 0 leaves music off, 1 plays the track for the current game mode, and any
		// larger value n plays track n-2; for example 3 plays BGM[1].
		int iM = PlayerPrefs.GetInt ("GameMusic", 0);
		if (iM == 1)
		{
			GOR.BGM[GOR.iGameMode].Play ();
		}
		else if (iM > 1)
		{
			GOR.BGM[iM-2].Play ();
		}

		if(PlayerPrefs.GetInt("FColonialManage",0)==1)
		{
			goColonialManage.SetActive (true);
		}

		// Country ID 0 means there is no player country, so the scene starts in observer mode.
		if (GOR.iPlayerCountryID == 0)
		{
			GOR.Observe.ObserveIni ();
		}
		else
		{
			GOR.img_playerFlag.sprite = GOR.img_allFlag [GOR.iPlayerCountryID];
			GOR.GUIPolicy.IniCount ();
			GOR.MAP.ChkPlayerFreeArmy ();
		}
		IniDataPlay ();
		GOR.MAP.IniMapPosPlayer ();
		GOR.HistoryMain.ExeEven (GOR.text_playerDate.text);
	}

	public void IniDataPlay()
	{
		// If either mode table returns no row, that mode has no data yet and all three mode tables
		// are refilled from their _update copies.
		GOR.ISE.DBCR("SELECT CountryID FROM Country_Mode" + GOR.iGameMode + " limit 1");
		GOR.ISE.DBCR2("SELECT CityID FROM Map_Mode" + GOR.iGameMode + " limit 1");
		if(false==GOR.ISE.dbReader.Read()||false==GOR.ISE.dbReader2.Read())
		{
			GOR.ISE.SqlCopy("Country_Mode" + GOR.iGameMode,"Country_update");
			GOR.ISE.SqlCopy("Map_Mode" + GOR.iGameMode,"Map_update");
			GOR.ISE.SqlCopy("MapArmy_Mode" + GOR.iGameMode,"MapArmy_update");
		}
		GOR.ISE.DBCS("SELECT strftime('%Y - %m',Date) as DD FROM System where ModeID ="+GOR.iGameMode);
		GOR.text_playerDate.text =Convert.ToString(GOR.ISE.sqlObj);


		// In mode 2 the money text shows the number of country rows instead of money.
		if (GOR.iGameMode == 2)
		{
			GOR.ISE.DBCS ("SELECT count(*) FROM Country_Mode" + GOR.iGameMode);
			if (Convert.ToString (GOR.ISE.sqlObj) != string.Empty)
			{
				GOR.text_playerMoney.text =Convert.ToString(GOR.ISE.sqlObj);
			}
		}
		else if(GOR.iPlayerCountryID!=0)
		{
			GOR.ISE.DBCR ("SELECT Money,Alliance FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID);
			if (GOR.ISE.dbReader.Read ()) {
				GOR.text_playerMoney.text = GOR.ISE.dbReader ["Money"].ToString ();


				int Aid = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Alliance"));
				if (Aid == 0) {
					GOR.img_playerAllianceFlag.gameObject.SetActive (false);

				} else {
					GOR.img_playerAllianceFlag.gameObject.SetActive (true);
					GOR.img_playerAllianceFlag.sprite=GOR.img_allianceFlag [Aid];
				}
				GOR.img_playerAllianceFlag.sprite=GOR.img_allianceFlag [Aid];
			} else {
				// When the player's country has no row, the ID is cleared and the scene falls back
				// to observer mode.
				GOR.iPlayerCountryID = 0;
				GOR.Observe.ObserveIni ();
			}

		}
	}

	public void BtnURLOpenMovie(int m)
	{
		// Values other than 0 and 1 open nothing. Each case opens a Chinese-language page when the
		// system language is Chinese and an English page otherwise.
		switch(m)
		{
		case 0:
			if(Application.systemLanguage==SystemLanguage.ChineseSimplified ||Application.systemLanguage==SystemLanguage.Chinese)
			{
				Application.OpenURL("https://baike.baidu.com/item/%E8%A1%80%E6%88%98%E9%92%A2%E9%94%AF%E5%B2%AD/19783267?fr=aladdin");
			}
			else
			{
				Application.OpenURL("https://wikipedia.org/wiki/Hacksaw_Ridge");
			}

			break;
		case 1:
			if(Application.systemLanguage==SystemLanguage.ChineseSimplified ||Application.systemLanguage==SystemLanguage.Chinese)
			{
				Application.OpenURL("https://baike.baidu.com/item/%E6%8B%AF%E6%95%91%E5%A4%A7%E5%85%B5%E7%91%9E%E6%81%A9/62804?fromtitle=Saving%20Private%20Ryan&fromid=5036170&fr=aladdin");
			}
			else
			{
				Application.OpenURL("https://wikipedia.org/wiki/Saving_Private_Ryan");
			}
			break;
		}

	}

}
