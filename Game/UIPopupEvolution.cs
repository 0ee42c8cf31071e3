/*
 * Shows an upgrade panel for a vehicle code, with two previews of the player's current character
 * and the gold price, and then plays the upgrade animation. Open wires the buttons and fills the
 * panel. The upgrade button opens a system confirmation popup whose callback sends the request
 * over the network. OpenPopupEvolution is called separately to run the animation, using timed
 * Invoke calls: after one second the previews swap and the next preview is rebuilt with the new
 * code, and after two seconds a close button appears. Closing from the result view refreshes all
 * UI information before hiding.
 */
using UnityEngine;

public class UIPopupEvolution : MonoBehaviour
{
	public CharacterPerview charPreviewNow;

	public CharacterPerview charPreviewNext;

	public UILabel lblInfo;

	public UILabel lblCost;

	public UILabel lblCost2;

	public GameObject pnlOPLine;

	public GameObject popupEvolution;

	public UIButton btnClose;

	public UIButton btnCloseEvolutionPopup;

	public UILabel lblTitle;

	public UIButton btnEvolution;

	/// <summary>
	/// Gold price read in Open; it is formatted into the confirmation text and keeps the value from
	/// the most recent Open.
	/// </summary>
	private int needGold;

	/// <summary>
	/// Vehicle code from the last Open; EvolutionNowVehicle sends it.
	/// </summary>
	private string code;

	public ParticleSystem particleEvolution;

	/// <summary>
	/// Code passed to OpenPopupEvolution, kept so that EvolutionComplete can still read it when the
	/// timer fires one second later.
	/// </summary>
	private string evolCode;

	public void Open(string code_p)
	{
		this.code = code_p;
		base.gameObject.SetActive(true);
		// Hides the animation panel so that every Open starts from the confirmation view.
		this.popupEvolution.gameObject.SetActive(false);
		// Removing the handler before adding it keeps exactly one subscription, even when Open is
		// called many times.
		UIEventListener.Get(this.btnClose.gameObject).onClick -= this.OnClose;
		UIEventListener.Get(this.btnClose.gameObject).onClick += this.OnClose;
		UIEventListener.Get(this.btnEvolution.gameObject).onClick -= this.OnClickEvolution;
		UIEventListener.Get(this.btnEvolution.gameObject).onClick += this.OnClickEvolution;
		PlayerInfo instance = PlayerInfo.GetInstance();
		CharacterData characterData = instance.GetCharacterData(instance.type);
		this.charPreviewNow.Init(characterData.code, characterData.grade, code_p, null, null, null, null, null, null);
		this.charPreviewNow.RefreshDisplay();
		this.charPreviewNow.transform.localPosition = new Vector3(-152f, 14f, 0f);
		this.charPreviewNow.transform.localScale = new Vector3(0.58f, 0.58f, 1f);
		this.charPreviewNext.Init(characterData.code, characterData.grade, code_p, null, null, null, null, null, null);
		this.charPreviewNext.RefreshDisplay();
		this.charPreviewNext.transform.localPosition = new Vector3(33f, 14f, 1f);
		this.lblInfo.text = TextDatas.POPUP_EVOLUTION_INFO;
		this.needGold = ShopDatas.GetInstance().GetVehicleEv1Price(code_p);
		// When the OP price is above zero, both prices go on two lines of lblCost2, OP price
		// first, and pnlOPLine is shown; for example OP 500 and gold 300 give "500\n300".
		// Otherwise only the gold price appears, in lblCost.
		if (ShopDatas.GetInstance().GetVehicleEv1PriceOP(code_p) > 0)
		{
			this.pnlOPLine.gameObject.SetActive(true);
			this.lblCost.text = string.Empty;
			this.lblCost2.text = ShopDatas.GetInstance().GetVehicleEv1PriceOP(code_p).ToString() + "\n" + this.needGold.ToString();
		}
		else
		{
			this.pnlOPLine.gameObject.SetActive(false);
			this.lblCost.text = this.needGold.ToString();
			this.lblCost2.text = string.Empty;
		}
	}

	private void OnClickEvolution(GameObject go)
	{
		// EvolutionNowVehicle is passed as the after-close callback of the "ok_cancel" popup.
		UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_EVOLUTION_CONFORM, this.needGold.ToString()), "ok_cancel", new UISystemPopup.ExcuteAfterClose(this.EvolutionNowVehicle));
	}

	private void EvolutionNowVehicle()
	{
		NetworkManager.GetInstance().SendEvolution(this.code);
	}

	private void OnClickCloseEvolutionPopup(GameObject go)
	{
		// Refreshes all UI information before hiding so that screens behind show the new state.
		UIManager.GetInstance().RefreshAllInformations(true);
		this.OnClose(base.gameObject);
	}

	public void OpenPopupEvolution(string code_p)
	{
		PlayerInfo instance = PlayerInfo.GetInstance();
		this.evolCode = code_p;
		UIEventListener.Get(this.btnCloseEvolutionPopup.gameObject).onClick -= this.OnClickCloseEvolutionPopup;
		UIEventListener.Get(this.btnCloseEvolutionPopup.gameObject).onClick += this.OnClickCloseEvolutionPopup;
		this.popupEvolution.gameObject.SetActive(true);
		// The close button is disabled and hidden until ShowPopupCloseBtn runs at two seconds, so
		// the panel cannot be left during the animation.
		this.btnCloseEvolutionPopup.isEnabled = false;
		this.btnCloseEvolutionPopup.gameObject.SetActive(false);
		this.particleEvolution.Play();
		this.charPreviewNow.transform.localPosition = new Vector3(-59f, -29f, -187f);
		this.charPreviewNow.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
		// Invoke looks the methods up by name string, so renaming EvolutionComplete or
		// ShowPopupCloseBtn would silently stop them running. The delays of 1 s and then 2 s make
		// the swap happen before the close button appears.
		base.Invoke("EvolutionComplete", 1f);
		base.Invoke("ShowPopupCloseBtn", 2f);
		this.lblTitle.text = TextDatas.EVOLUTION_ING;
		SoundManager.GetInstance().summon.PlaySound();
	}

	private void EvolutionComplete()
	{
		// Moves the current preview back to its spot from Open and puts the next preview at the
		// centred spot the current one held during the animation.
		this.charPreviewNow.transform.localPosition = new Vector3(-152f, 14f, 0f);
		this.charPreviewNext.transform.localPosition = new Vector3(-59f, -29f, -187f);
		PlayerInfo instance = PlayerInfo.GetInstance();
		CharacterData characterData = instance.GetCharacterData(instance.type);
		this.charPreviewNext.Init(characterData.code, characterData.grade, this.evolCode, null, null, null, null, null, null);
		this.charPreviewNext.RefreshDisplay();
		// Refreshes the vehicle list in the change-vehicle popup so it shows the upgraded vehicle.
		UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
	}

	private void ShowPopupCloseBtn()
	{
		this.lblTitle.text = TextDatas.EVOLUTION_COMPLETE;
		this.btnCloseEvolutionPopup.gameObject.SetActive(true);
		this.btnCloseEvolutionPopup.isEnabled = true;
	}

	private void OnClose(GameObject go)
	{
		base.gameObject.SetActive(false);
	}
}
