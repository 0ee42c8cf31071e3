/*
 * Shows a paged tutorial popup whose pages are image entries in a shop guide table, keyed by a
 * type-specific key plus a 1-based page number. Open picks the key, counts the pages, and either
 * shows page 1 or, when the player opted out or the last page is missing, skips to CloseNext.
 * CloseNext starts or resumes the game flow for the current type. Next and Prev change cPage and
 * call PrintImage to redraw the buttons and download that page's image.
 */
using UnityEngine;

public class UIPopupTutorialInfo : UIPopupBase
{
    #region CONSTANT

    private const string GUIDEOBJECT = "GUIDEOBJECT";
    private const string GUIDEBOSS = "GUIDEBOSS";
    private const string GUIDECLANS = "CAMP_BOSS";

    #endregion

	public enum TYPE
	{
		OBJECT	= 0,
		BOSS,
        CLANS,
	}
	private TYPE m_type;

	public UISprite spNext;		//다음 이미지 있음 next,	마지막 이미지, OBJECT : Run, BOSS : cencel

	public UISprite spCheck;

	public UIButton btnNext;
	public UIButton btnPrev;
	public UIButton btnNotView;

	private bool isNotView;

	public NoticeDownloader imageInfo;

	private int cPage;
	private int maxPage;

	[HideInInspector]
	public bool isView;
	
	void Start()
	{
		// btnNext
		UIEventListener.Get (btnNext.gameObject).onClick -= OnClickNext;
		UIEventListener.Get (btnNext.gameObject).onClick += OnClickNext;

		UIEventListener.Get (btnPrev.gameObject).onClick -= OnClickPrev;
		UIEventListener.Get (btnPrev.gameObject).onClick += OnClickPrev;

		UIEventListener.Get (btnNotView.gameObject).onClick -= OnClickNotView;
		UIEventListener.Get (btnNotView.gameObject).onClick += OnClickNotView;
	}
	private string strKey;
	public bool Open(TYPE typeValue)
	{
		m_type = typeValue;

        if (typeValue == TYPE.OBJECT)
        {
            strKey = GUIDEOBJECT;
        }

        if (typeValue == TYPE.BOSS)
        {
            strKey = GUIDEBOSS;
        }

        if(typeValue == TYPE.CLANS)
        {
            // The CLANS key depends on the boss type, e.g. bossType 3 gives "CAMP_BOSS3_TIP" and
            // page keys "CAMP_BOSS3_TIP1", "CAMP_BOSS3_TIP2" and so on.
            strKey = GUIDECLANS + lormevex.GAME_DATA.clansData.bossType + "_TIP";
        }

        cPage = 1;

        maxPage = 1;

        // Counts consecutive pages: with keys 1 to 3 present the loop stops at 4 and the decrement
        // gives 3. With no pages maxPage ends at 0. The cap stops at 101, so maxPage is at most
        // 100.
        while(lormevex.Shop.gameGuideImgInfo.ContainsKey(strKey + maxPage))
        {
            maxPage++;
            if (maxPage > 100)
            {
                break;
            }
        }
        maxPage--;

        if (typeValue == TYPE.OBJECT)
        {
            PlayerPrefs.DeleteKey(GUIDEOBJECT);
            if (lormevex.GAME_DATA.notAnymore.ContainsKey(GUIDEOBJECT) && lormevex.GAME_DATA.notAnymore[GUIDEOBJECT] != 0 ||
                !lormevex.Shop.gameGuideImgInfo.ContainsKey(strKey + maxPage))
            {
                // Returning false tells the caller the popup was not shown, while CloseNext has
                // already started the stage.
                CloseNext(true, 0.1f);

                return false;
            }
        }

        if(typeValue == TYPE.BOSS)
        {
            PlayerPrefs.DeleteKey(GUIDEBOSS);
            if(lormevex.GAME_DATA.notAnymore.ContainsKey(GUIDEBOSS) && lormevex.GAME_DATA.notAnymore[GUIDEBOSS] != 0 ||
                !lormevex.Shop.gameGuideImgInfo.ContainsKey(strKey + maxPage))
            {
                // Passing false skips resuming play but still schedules the next boss time.
                CloseNext(false, 0.1f);

                return false;
            }

			// Pausing also opens the paused popup, which is closed at once so only the tutorial is
			// visible.
			UIManager.GetInstance().Pause();

			UIManager.GetInstance().popupPaused.Close();
        }

		if(typeValue == TYPE.CLANS)
		{
			PlayerPrefs.DeleteKey(GUIDECLANS + lormevex.GAME_DATA.clansData.bossType + "_TIP");
			if(lormevex.GAME_DATA.notAnymore.ContainsKey(GUIDECLANS + lormevex.GAME_DATA.clansData.bossType + "_TIP") &&
				lormevex.GAME_DATA.notAnymore[GUIDECLANS + lormevex.GAME_DATA.clansData.bossType + "_TIP"] != 0 ||
				!lormevex.Shop.gameGuideImgInfo.ContainsKey(strKey + maxPage))
			{
				CloseNext(true, 0.1f);
				
				return false;
			}
		}

		// State from a previous opening is reset before page 1 is drawn.
		isView = false;

        isNotView = false;

        spCheck.gameObject.SetActive(false);

		gameObject.SetActive (true);

		PrintImage ();

		return true;

	}

	void CloseNext(bool isResume = true, float delay = 0.1f)
	{
		if(m_type == TYPE.OBJECT)
		{
			// 스테이지 시작!
			UIManager.GetInstance().StartChampion();
		}

		if(m_type == TYPE.BOSS)
		{
			if(isResume)
			{
                UIManager.GetInstance().popupPaused.OnPlayResume();
			}
			Main.GetInstance().bossManager.SetNextTime(delay);

			// Only the BOSS path sets isView.
			isView = true;
		}

		if(m_type == TYPE.CLANS)
		{
			UIManager.GetInstance().ClansReady.StartClans();
		}

		ClosePopup();
	}

	public void Close()
	{
		gameObject.SetActive (false);

		UISystemPopup.GetInstance ().Close();
	}

	public void ClosePopup()
	{
		// Runs the close callbacks before hiding the popup and the system popup.
		CloseEvent();

		CloseEvent_Cancel();

		Close();
	}

	void PrintImage()
	{
		if(cPage != 1)
		{
			btnPrev.gameObject.SetActive(true);
		}
		else
		{
			btnPrev.gameObject.SetActive(false);
		}

		// CLANS tutorials keep the next sprite on their last page.
		if(cPage == maxPage && m_type == TYPE.OBJECT)
		{
			spNext.spriteName = "btn_run";
		}
		else if(cPage == maxPage && m_type == TYPE.BOSS)
		{
			spNext.spriteName = "button_cancel";
		}
		else
		{
			spNext.spriteName = "btn_next";
		}
		spNext.MakePixelPerfect();

        imageInfo.StartDownLoad(lormevex.Shop.gameGuideImgInfo[strKey + cPage]);
	}

	void OnClickNext(GameObject go)
	{
		// On the last page Next ends the tutorial, resuming play for BOSS.
		if(cPage == maxPage)
		{
			CloseNext(true, 0.1f);
		}
		else
		{
			cPage++;
			PrintImage();
		}
	}

	void OnClickPrev(GameObject go)
	{
		// No lower bound is checked here; Prev is hidden on page 1 by PrintImage.
		cPage--;
		PrintImage();
	}

	void OnClickNotView(GameObject go)
	{
		// Each click flips the flag and sends the new value for the current key.
		isNotView = !isNotView;

		spCheck.gameObject.SetActive(isNotView);

		if(isNotView)
		{
			NetworkManager.GetInstance().SendNotanymore (strKey, 1);
		}
		else
		{
			NetworkManager.GetInstance().SendNotanymore (strKey, 0);
		}	
	}
}
