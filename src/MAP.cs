/*
 * Places one marker per city and one per field army on the campaign map, reuses marker objects
 * between rebuilds and hides the spare ones; it also centres the map on the player's capital and
 * shows or hides the hint for armies that have not acted.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The campaign map: a marker for each city and field army, tinted with its owner's colour.
/// </summary>
public class MAP : MonoBehaviour {

	public GOR GOR;
	public GameObject goMapContent;
	public GameObject pre_mapMarker;
	public GameObject ui_armyEdit;
	public GameObject goFreeArmyHint;
	List<GameObject> goMarker = new List<GameObject> ();

	public void ReBuildMap()
	{
		int i = 0;
		// A city whose country has no row in Country_Mode gets 128 for each channel, a mid grey,
		// instead of null.
		string sColor = ",ifnull(c.ColorR,128) as R,ifnull(c.ColorG,128) as G,ifnull(c.ColorB,128) as B FROM ";
		GOR.ISE.DBCR ("SELECT m.CityName" + GOR.iL + " as N,m.x_axis,m.y_axis" + sColor + "Map_Mode" + GOR.iGameMode + " m LEFT JOIN Country_Mode" + GOR.iGameMode + " c ON c.CountryID=m.CountryID");
		while (GOR.ISE.dbReader.Read ())
		{
			// Cities and then armies share one counter, so marker i follows the row order of the
			// two queries.
			Marker (i++);
		}
		GOR.ISE.DBCR ("SELECT a.Services||' '||a.Number as N,a.x_axis,a.y_axis" + sColor + "MapArmy_Mode" + GOR.iGameMode + " a LEFT JOIN Country_Mode" + GOR.iGameMode + " c ON c.CountryID=a.CountryID");
		while (GOR.ISE.dbReader.Read ())
		{
			Marker (i++);
		}
		// Spare markers are hidden, not destroyed: with 50 markers kept from before and 40 cities
		// plus 5 armies now, markers 45 to 49 are hidden.
		for (; i < goMarker.Count; i++)
		{
			goMarker [i].SetActive (false);
		}
	}

	// Shows marker i for the current row of dbReader.
	void Marker(int i)
	{
		// i only ever counts up by one, so a new marker is made only for the next unused slot.
		if (i == goMarker.Count)
		{
			goMarker.Add (Instantiate (pre_mapMarker));
			goMarker [i].transform.SetParent (goMapContent.transform);
		}
		goMarker [i].SetActive (true);
		goMarker [i].transform.localPosition = new Vector3 (GOR.ISE.dbReader.GetFloat (1), GOR.ISE.dbReader.GetFloat (2), 0);
		goMarker [i].GetComponent<Image> ().color = new Color (GOR.ISE.dbReader.GetInt32 (3) / 255f, GOR.ISE.dbReader.GetInt32 (4) / 255f, GOR.ISE.dbReader.GetInt32 (5) / 255f, 1f);
		goMarker [i].GetComponentInChildren<Text> ().text = GOR.ISE.dbReader ["N"].ToString ();
	}

	// The hint stays up while the player has field armies that have not acted this month.
	public void ChkPlayerFreeArmy()
	{
		GOR.ISE.DBCS ("SELECT count(*) FROM MapArmy_Mode" + GOR.iGameMode + " where CountryID=? and Action=0", GOR.iPlayerCountryID);
		goFreeArmyHint.SetActive (System.Convert.ToInt32 (GOR.ISE.sqlObj) > 0);
	}

	public void ActEditQuit()
	{
		ui_armyEdit.SetActive (false);
	}

	public void IniMapPosPlayer()
	{
		GOR.ISE.DBCR ("SELECT x_axis,y_axis FROM Map_Mode" + GOR.iGameMode + " where CountryID=? and Capital=1 limit 1", GOR.iPlayerCountryID);
		if (GOR.ISE.dbReader.Read ())
		{
			// Moving the content by the capital's negated coordinates puts the capital at its
			// parent's origin.
			goMapContent.transform.localPosition = new Vector3 (-GOR.ISE.dbReader.GetFloat (0), -GOR.ISE.dbReader.GetFloat (1), 0);
		}
	}
}
