/*
 * Shows extra in-game icons in a fixed set of panels. Their editor positions are saved in Awake
 * and restored, with everything hidden, on each enable. On the first Update during the game step,
 * an icon is placed for the event monthly character if the player owns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEtcIconsPanel : MonoBehaviour
{
	private bool m_Init;
	private bool m_bMonthChar;

	[System.Serializable]
	public struct ST_EtcIcon
	{
		public GameObject m_IconPanel;
		public UISprite m_Icon;
	}
	public List<ST_EtcIcon> m_arrIconPanel = new List<ST_EtcIcon>();
	private List<Vector3> m_arrIconPos = new List<Vector3>();
	
	void Awake()
	{
		for(int i = 0; i < m_arrIconPanel.Count; ++i)
		{
			m_arrIconPos.Add(m_arrIconPanel[i].m_IconPanel.transform.localPosition);
		}
	}
	
	void OnEnable()
	{
		// Clearing the flag makes Update set up the icons again each time the panel is enabled.
		m_Init = false;
		for(int i = 0; i < m_arrIconPanel.Count; ++i)
		{
			m_arrIconPanel[i].m_IconPanel.transform.localPosition = m_arrIconPos[i];
			m_arrIconPanel[i].m_IconPanel.SetActive(false);
			m_arrIconPanel[i].m_Icon.gameObject.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start()
	{

	}
	
	void Update()
	{
		if(Main.GetInstance().mGameStep == Main.E_STEP.eGame)
		{
			if(m_Init == false)
			{
				if (PlayerInfo.GetInstance().IsFindCharacterCode(lormevex.GAME_DATA.eventMonthCharCode))
				{
					m_bMonthChar = true;
				}
				else
				{
					m_bMonthChar = false;
				}

				if(m_bMonthChar == true)
				{
					//혹 캐릭터
					int i = 0;
					// Takes the first hidden panel; if none is free, i ends equal to Count and an
					// error is logged.
					for(i = 0; i < m_arrIconPanel.Count; ++i)
					{
						if(m_arrIconPanel[i].m_IconPanel.activeSelf == false)
						{
							m_arrIconPanel[i].m_IconPanel.SetActive(true);
							m_arrIconPanel[i].m_Icon.gameObject.SetActive(true);
							m_arrIconPanel[i].m_Icon.spriteName = "item_slot07";
							break;
						}
					}
					if(i == m_arrIconPanel.Count)
					{
						Debug.LogError("error - UIEtcIconsPanel : m_arrIconPanel.Count Out / " + m_arrIconPanel.Count);
					}
				}
				m_Init = true;
				
				// Needs at least two panels. When the second is empty, the first moves to the
				// midpoint of both saved spots: (0,0) and (100,0) give (50,0).
				if(m_arrIconPanel[1].m_IconPanel.activeSelf == false) {
					m_arrIconPanel[0].m_IconPanel.transform.localPosition = (m_arrIconPos[0] + m_arrIconPos[1]) * 0.5f;
				}
			}
		}
	}
}
