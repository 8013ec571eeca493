using UnityEngine;
using System;

/// <summary>
/// Game state checks and shared helpers of the Main scene.
/// </summary>
public class SYS : MonoBehaviour {

	public GOR GOR;
	public int iGameStatus;//1=戰爭結束
	public int iColActive;

	// The war is over (1) once a single country owns every city of this mode's map.
	public void GameStatus()
	{
		GOR.ISE.DBCS ("SELECT count(DISTINCT CountryID) FROM Map_Mode" + GOR.iGameMode);
		iGameStatus = Convert.ToInt32 (GOR.ISE.sqlObj) == 1 ? 1 : 0;
	}

	public void GSetFalseALL(GameObject go)
	{
		foreach (Transform t in go.transform)
		{
			t.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// With id 0, s is a unit letter and the result its Map column (A Army, R Armor, F Forces,
	/// N Navy, S Submarine). Otherwise id is an Armament row: "T1" gives its unit letter and ""
	/// its Map column.
	/// </summary>
	public string sGetServices(int id, string s)
	{
		string sServices = s;
		if (id != 0)
		{
			GOR.ISE.DBCS ("SELECT Services0 FROM Armament where ID=?", id);
			sServices = Convert.ToString (GOR.ISE.sqlObj);
		}
		string sLetter = "A";
		string sColumn = "Army";
		switch (sServices)
		{
		case "R": case "Armor":
			sLetter = "R"; sColumn = "Armor";
			break;
		case "F": case "Air Force":
			sLetter = "F"; sColumn = "Forces";
			break;
		case "N": case "Warship":
			sLetter = "N"; sColumn = "Navy";
			break;
		case "S": case "Submarine":
			sLetter = "S"; sColumn = "Submarine";
			break;
		}
		return (id != 0 && s == "T1") ? sLetter : sColumn;
	}
}
