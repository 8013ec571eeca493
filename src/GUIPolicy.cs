using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's policy panel: the GDP shares and the share left for money.
/// </summary>
public class GUIPolicy : MonoBehaviour {

	public GOR GOR;
	public Text[] text_GDP;//0 民生 1 農業 2 工業 3 商業 4 金錢

	public void IniCount()
	{
		GOR.ISE.DBCR ("SELECT LGDP,AGDP,IGDP,BGDP FROM Country_Mode" + GOR.iGameMode + " where CountryID=?", GOR.iPlayerCountryID);
		if (GOR.ISE.dbReader.Read ())
		{
			int iLeft = 100;
			for (int i = 0; i < 4; i++)
			{
				text_GDP [i].text = GOR.ISE.dbReader.GetInt32 (i) + "%";
				iLeft -= GOR.ISE.dbReader.GetInt32 (i);
			}
			text_GDP [4].text = iLeft + "%";
		}
	}
}
