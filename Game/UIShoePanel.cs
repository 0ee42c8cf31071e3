/*
 * Shows one shoe icon for each shoe the player has, hiding icons at or beyond PlayerInfo's
 * totalShoes count.
 */
using UnityEngine;

public class UIShoePanel : MonoBehaviour {
	public UILabel lblLeftShoes;
	public GameObject[] shoeIcon=new GameObject[5];

	public void RefreshShoes()
	{
		int totalShoes = PlayerInfo.GetInstance().totalShoes;
		for(int i=0;i<shoeIcon.Length;i++)
		{
			if(i<totalShoes)
				shoeIcon[i].SetActive(true);
			else
				shoeIcon[i].SetActive(false);
		}
	}
}
