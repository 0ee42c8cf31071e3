/*
 * Lets the player spend points to open one of three boxes. Open closes other popups, rebinds the
 * box buttons, resets every box and asks the server for box info. RefreshInfo stores the current
 * and required points that the click handlers compare. A click that passes the check locks the
 * popup and sends the chosen index. OpenedBox then reveals the chosen reward, and timed Invoke
 * calls reveal the other boxes and show any follow-up popups.
 */
using UnityEngine;

public class UIPopupCPMarket : UIPopupBase
{
	public UILabel lblInfo0;
	public UILabel lblInfo1;
	public UILabel lblMyCP;
	public UILabel lblTitle;
	public UIButton btnBox0;
	public UIButton btnBox1;
	public UIButton btnBox2;
	public AdvertisementImageDownLoader imgLoader;
	public SecretBox[] secretBoxes;
	bool imgLoaded;

	/// <summary>
	/// -1 means no box chosen yet. The click handlers set it to 0, 1 or 2 before it is sent to the
	/// server.
	/// </summary>
	int _openedBoxIndex;
	int _nowCP;
	int _needCP;
	/// <summary>
	/// Set in OpenBox and cleared only in Open, so each opening of the popup allows a single box
	/// pick.
	/// </summary>
	bool _isBoxLock;

	P_ActionPopup[] popupDatas;

	#region UIEventListener
	int _receivedOpenBoxIndex;
	string[] _receivedProductList;
	#endregion

	public UIPopupCPMarket()
	{
	}
	
	public void Open()
	{
		UIManager.GetInstance().CloseAllPopups();

		base.Open();

		gameObject.SetActive(true);
		
		// Removing the handler before adding it keeps exactly one registration when Open runs
		// again; otherwise one click would fire the handler several times.
		UIEventListener.Get(btnBox0.gameObject).onClick -= OnClickBox0;
		UIEventListener.Get(btnBox0.gameObject).onClick += OnClickBox0;

		UIEventListener.Get(btnBox1.gameObject).onClick -= OnClickBox1;
		UIEventListener.Get(btnBox1.gameObject).onClick += OnClickBox1;

		UIEventListener.Get(btnBox2.gameObject).onClick -= OnClickBox2;
		UIEventListener.Get(btnBox2.gameObject).onClick += OnClickBox2;

		_isBoxLock = false;
		
		for (int i = 0; i < secretBoxes.Length; i++)
		{
			secretBoxes[i].Init();
		}

		_openedBoxIndex = -1;

		NetworkManager.GetInstance().SendWrPointBoxInfo();
	}

	public void RefreshInfo(string title, string imgURL_p, string text_p, int wrNowPoint_p, int wrNeedPoint_p)
	{
		_nowCP = wrNowPoint_p;
		_needCP = wrNeedPoint_p;

		lblTitle.text = title;

		// Without an image the text moves to lblInfo1 and lblInfo0 is blanked; with an image it is
		// the other way round.
		if (string.IsNullOrEmpty(imgURL_p))
		{
			imgLoader.gameObject.SetActive(false);

			lblInfo0.text = string.Empty;
			lblInfo1.text = text_p;
		}
		else
		{
			imgLoader.gameObject.SetActive(true);
			
			lblInfo0.text = text_p;
			lblInfo1.text = string.Empty;

			// The loader is initialised only once per popup instance; later refreshes just
			// download the new URL.
			if (!imgLoaded)
			{
				imgLoader.init(imgURL_p, false);
				imgLoaded = true;
			}

			imgLoader.down(imgURL_p);
			imgLoader.SetSize(340, 75);
		}

		lblMyCP.text = string.Format(TextDatas.SCORE, "[48B9FF]" + UIManager.GetCommaScore(wrNowPoint_p) + "[-]");		

		for (int i = 0; i < secretBoxes.Length; i++)
		{
			secretBoxes[i].SetCP(wrNeedPoint_p);
		}
	}

	public void OpenedBox(int openBox_p, string[] productList_p, int wrNowPoint_p, P_ActionPopup[] popups_p)
	{
		_receivedOpenBoxIndex = openBox_p;
		_receivedProductList = productList_p;

		popupDatas = popups_p;

		lblMyCP.text = string.Format(TextDatas.SCORE, "[48B9FF]" + UIManager.GetCommaScore(wrNowPoint_p) + "[-]");

		// The server-given index is used for both secretBoxes and productList, so productList
		// needs one entry per box.
		secretBoxes[_receivedOpenBoxIndex].OpenBox();
		secretBoxes[_receivedOpenBoxIndex].SetReward(_receivedProductList[_receivedOpenBoxIndex], true);

		// Invoke looks the method up by its name string, so renaming OpenedOtherBoxes would
		// silently stop the reveal of the other boxes.
		Invoke("OpenedOtherBoxes", 1.0f);
	}

	void OpenedOtherBoxes()
	{
		for (int i = 0; i < secretBoxes.Length; i++)
		{
			if (i == _receivedOpenBoxIndex)
			{
				continue;
			}

			secretBoxes[i].SetReward(_receivedProductList[i], false);
		}

		SoundManager.GetInstance().press.PlaySound();
		// OpenBox set this to true, so the popup can only be closed once every reward has been
		// shown.
		isCloseLock = false;
		Invoke("Popup", 0.5f);
	}

	void Popup()
	{
		if (popupDatas != null)
		{
			for (int i = 0; i < popupDatas.Length; i++)
			{
				float delay = popupDatas[i].delay;
				
				// Each popup is opened with its own delay value from the server data.
				UISystemPopup.OpenPopup(string.Empty, popupDatas[i].contents, "ok", null, false, 0, delay, 0);
			}
		}
	}

	#region Event
	public void OnClickBox0(GameObject go)
	{
		if (!_isBoxLock && CheckEnoughCP())
		{
			_openedBoxIndex = 0;
			OpenBox();
		}
	}
	
	public void OnClickBox1(GameObject go)
	{
		if (!_isBoxLock && CheckEnoughCP())
		{
			_openedBoxIndex = 1;
			OpenBox();
		}
	}
	
	public void OnClickBox2(GameObject go)
	{
		if (!_isBoxLock && CheckEnoughCP())
		{
			_openedBoxIndex = 2;
			OpenBox();
		}
	}
	
	bool CheckEnoughCP()
	{
		// If now is 500 and need is 500, the check passes; at 499 the not-enough popup is shown
		// instead.
		if (_nowCP >= _needCP)
		{
			return true;
		}

		UISystemPopup.OpenPopup(string.Empty, TextDatas.NOTENOUGH_CP, "ok");

		return false;
	}
	
	void OpenBox()
	{
		isCloseLock = true;
		_isBoxLock = true;
		
		SendOpenBox();
	}
	#endregion

	#region Send
	void SendOpenBox()
	{
		NetworkManager.GetInstance().SendWrPointBoxOpen(_openedBoxIndex);
	}
	#endregion
}
