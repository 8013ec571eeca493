using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The regional view of the situation: who holds the most cities in each area.
/// </summary>
public class GUIGlobalMap : MonoBehaviour {

	public GOR GOR;
	public int iDomainType;
	public GameObject goGlobalMapBG;
	public GameObject goGlobalDomain;
	public Text text_GlobalDomain;

	public void ToShow()
	{
		goGlobalDomain.SetActive (true);
		goGlobalMapBG.SetActive (false);
		string sDomain = string.Empty;
		int iArea = -1;
		GOR.ISE.DBCR ("SELECT m.Area,ifnull(c.CountryN" + GOR.iL + ",'') as N,count(*) as C FROM Map_Mode" + GOR.iGameMode + " m LEFT JOIN Country_Mode" + GOR.iGameMode + " c ON c.CountryID=m.CountryID GROUP BY m.Area,m.CountryID ORDER BY m.Area,C DESC");
		while (GOR.ISE.dbReader.Read ())
		{
			// Rows come by area, the largest holder first.
			if (GOR.ISE.dbReader.GetInt32 (0) != iArea)
			{
				iArea = GOR.ISE.dbReader.GetInt32 (0);
				sDomain += iArea + ". " + GOR.ISE.dbReader ["N"] + " " + GOR.ISE.dbReader ["C"] + "\n";
			}
		}
		text_GlobalDomain.text = sDomain.TrimEnd ();
	}
}
