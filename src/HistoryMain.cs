using UnityEngine;
using UnityEngine.UI;
using System;

public class HistoryMain : MonoBehaviour {

	public GOR GOR;

	/// <summary>
	/// Shows the message for a dated event. sDate uses the "YYYY - MM" form that IniMain builds
	/// with strftime. Mode 1 never runs events, and an unmatched date clears the text.
	/// </summary>
	public void ExeEven(string sDate)
	{
		if (GOR.iGameMode != 1)
		{
			int iShow = 1;
			switch (sDate)
			{
			case "1914 - 01":
				GOR.text_msgHistory.text = GOR.LangHistory.HS191401 [GOR.iL];
				break;
			case "1914 - 03":
				GOR.text_msgHistory.text = GOR.LangHistory.HS191403 [GOR.iL];
				break;
			case "1914 - 06":
				GOR.text_msgHistory.text = GOR.LangHistory.HS191406 [GOR.iL];
				break;
			case "1914 - 08":
				UpdataPolicy ();
				GOR.text_msgHistory.text = GOR.LangHistory.HS191408 [GOR.iL];
				break;
			default:
				GOR.text_msgHistory.text = string.Empty;
				iShow = 0;
				break;
			}
			// Only mode 0 opens the popup; other modes just keep the text.
			if (iShow == 1 && GOR.iGameMode == 0)
			{
				ShowMsg ();
				GOR.SYS.iColActive = 1;
			}
		}
	}
		
	public void ShowMsg()
	{
		// Stored texts hold literal "\n" escapes; this turns them into real line breaks.
		GOR.text_msgHistory.text = GOR.text_msgHistory.text.Replace ("\\n", "\n");
		GOR.ui_msgHistory.SetActive(true);
		GOR.goColFullScreen.SetActive(true);
	}

	public void UpdataPolicy()
	{
		int im = PlayerPrefs.GetInt ("AIOptExeStatus", 1);
		if (im == 1)
		{
			GOR.ISE.DBCN ("UPDATE Country_Mode" + GOR.iGameMode + " SET Policy=5 where  CountryID = 1 or CountryID = 2 or CountryID = 3 or CountryID = 10 or CountryID = 15  or CountryID = 19  or CountryID = 33  or CountryID = 34  ");
			GOR.ISE.DBCN ("UPDATE Country_Mode" + GOR.iGameMode + " SET Policy=5 where  Alliance = 1 or Alliance = 2 ");
		}
	}
}
