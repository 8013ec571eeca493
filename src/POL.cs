using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Object pool: items are made from their prefab once and shown again on later turns.
/// </summary>
public class POL : MonoBehaviour {

	public int index;
	public int iSetPoolType;//3=戰況項目
	public GameObject[] poolSituationItem = new GameObject[300];
	public Image[] poolSituationItemyImage = new Image[300];
	public RectTransform[] poolSituationItemyRectT = new RectTransform[300];
	public Text[] poolSituationItemyName = new Text[300];

	// Fills slot index of the pool, making it from the prefab the first time, shows it and moves on.
	public void indexPoolNum(GameObject[] pool, GameObject prefab)
	{
		if (pool [index] == null)
		{
			pool [index] = Instantiate (prefab);
			if (iSetPoolType == 3)
			{
				poolSituationItemyImage [index] = pool [index].GetComponent<Image> ();
				poolSituationItemyRectT [index] = pool [index].GetComponent<RectTransform> ();
				poolSituationItemyName [index] = pool [index].GetComponentInChildren<Text> ();
			}
		}
		pool [index].SetActive (true);
		index++;
	}
}
