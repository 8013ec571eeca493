using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads: shown only while no ad-free purchase is in force.
/// </summary>
public class ADU : MonoBehaviour {

	public int iBtnADTpye;//獎勵按鈕的月份

	public void Showad()
	{
		if (PlayerPrefs.GetInt ("ADStatus", 0) == 0 && Advertisement.IsReady ("video"))
		{
			Advertisement.Show ("video");
		}
	}
}
