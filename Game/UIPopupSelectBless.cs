/*
 * Drives the bless reroll popup for a relic. Open shows two candidate blesses taken from
 * GAME_DATA.candidateBlessCodeList, plus the powder and ruby prices for another reroll. Each
 * choice button sends one request through NetworkManager, keyed by the m_id and blessIndex held in
 * popupRelicInfo.blessChange, and by GAME_DATA.blessType. The popup only builds requests; the
 * network layer and that shared blessChange state carry the rest.
 */
using lormevex;
using UnityEngine;

public class UIPopupSelectBless : MonoBehaviour
{
	public UISprite spOrg;

	public UISprite spSel1;

	public UISprite spSel2;

	public UILabel lblOrgText;

	public UILabel lblSel1;

	public UILabel lblSel2;

	public UILabel lblCostP;

	public UILabel lblCostR;

	public UIButton btnOrg;

	public UIButton btnSel1;

	public UIButton btnSel2;

	public UIButton btnNoneP;

	public UIButton btnNoneR;

	public GameObject goDCP;

	public GameObject goDCR;

	public ParticleSystem particle;

	private void Awake()
	{
		UIEventListener.Get(this.btnOrg.gameObject).onClick = new UIEventListener.VoidDelegate(this.Close);
		UIEventListener.Get(this.btnOrg.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSelOrg);
		UIEventListener.Get(this.btnSel1.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSel1);
		UIEventListener.Get(this.btnSel2.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSel2);
		UIEventListener.Get(this.btnNoneP.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickNoneP);
		UIEventListener.Get(this.btnNoneR.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickNoneR);
	}

	/// <summary>
	/// Activates the popup and refreshes every label and icon from the shared shop and game data,
	/// so it must be called after GAME_DATA.candidateBlessCodeList holds at least two codes, or the
	/// index reads at [1] fail.
	/// </summary>
	public void Open()
	{
		base.gameObject.SetActive(true);
		// Stopping before Play restarts the effect from the beginning even if it was still running
		// from an earlier open.
		this.particle.Stop();
		this.particle.Play();
		SoundManager.GetInstance().combine_success_legend.PlaySound();
		this.lblCostR.text = ShopDatas.GetInstance().changeBlessPriceRuby2.ToString();
		this.lblCostP.text = ShopDatas.GetInstance().changeBlessPricePowder2.ToString();
		// Candidate 0 fills the first slot and candidate 1 the second; the OnClickSel1 and
		// OnClickSel2 handlers send those same indices back.
		this.lblSel1.text = PlayerInfo.GetInstance().magicDataDic.getBlessText(GAME_DATA.candidateBlessCodeList[0], true);
		this.lblSel2.text = PlayerInfo.GetInstance().magicDataDic.getBlessText(GAME_DATA.candidateBlessCodeList[1], true);
		UIManager.GetInstance().popupRelicBag.popupRelicInfo.SetBlessIcon(ref this.spSel1, GAME_DATA.candidateBlessCodeList[0]);
		UIManager.GetInstance().popupRelicBag.popupRelicInfo.SetBlessIcon(ref this.spSel2, GAME_DATA.candidateBlessCodeList[1]);
	}

	/// <summary>
	/// Sends -1 as the candidate index, where the other choices send 0 or 1, so this request stands
	/// apart from picking either shown candidate.
	/// </summary>
	public void OnClickSelOrg(GameObject go)
	{
		NetworkManager.GetInstance().SendSelectBlessCandidate(UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.m_id, UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.blessIndex, -1, GAME_DATA.blessType);
	}

	public void OnClickSel1(GameObject go)
	{
		NetworkManager.GetInstance().SendSelectBlessCandidate(UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.m_id, UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.blessIndex, 0, GAME_DATA.blessType);
	}

	public void OnClickSel2(GameObject go)
	{
		NetworkManager.GetInstance().SendSelectBlessCandidate(UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.m_id, UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.blessIndex, 1, GAME_DATA.blessType);
	}

	/// <summary>
	/// Asks for a new candidate set paid in magic powder, but only when the player's magicPowder is
	/// at least the price; an equal amount is enough, because the test is &lt;=.
	/// </summary>
	public void OnClickNoneP(GameObject go)
	{
		if (ShopDatas.GetInstance().changeBlessPricePowder2 <= PlayerInfo.GetInstance().magicPowder)
		{
			// The false argument marks the powder payment; OnClickNoneR passes true in the same
			// position.
			NetworkManager.GetInstance().SendGetBlessCandidate(UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.m_id, UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.blessIndex, 1, (int)ShopDatas.GetInstance().changeBlessPricePowder2, false, GAME_DATA.blessType);
		}
		else
		{
			// Not enough powder only shows a notice; no request goes out.
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_LACK_MAGICPOWDER, "ok");
		}
	}

	/// <summary>
	/// Same flow as OnClickNoneP, but changeBlessPriceRuby2 is checked against PlayerInfo.gold.
	/// </summary>
	public void OnClickNoneR(GameObject go)
	{
		if (ShopDatas.GetInstance().changeBlessPriceRuby2 <= PlayerInfo.GetInstance().gold)
		{
			NetworkManager.GetInstance().SendGetBlessCandidate(UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.m_id, UIManager.GetInstance().popupRelicBag.popupRelicInfo.blessChange.blessIndex, 1, (int)ShopDatas.GetInstance().changeBlessPriceRuby2, true, GAME_DATA.blessType);
		}
		else
		{
			// A shortfall opens an ok/cancel popup that has OpenPopupShopGold as its after-close
			// callback, instead of sending a request.
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopGold), false, 3, 0f, 0);
		}
	}

	public void Close(GameObject go)
	{
		base.gameObject.SetActive(false);
	}
}
