/*
 * Reveals a drawn card. setOpenCard picks the face-down back and tap prompt from the draw type.
 * startEffect plays the spin, then the sound at 0.7 s, then at 1 s the splash with the grade and
 * info shown, and reset returns the card to its face-down state. isSetData is raised by setData
 * and cleared by reset.
 */
using UnityEngine;

public class CharSlotSpin : CharSlot
{
	public Animation animSpin;

	public ParticleSystem cardEffect;

	public UISprite cardBack;

	public UILabel lblTap;

	public UILabel lblInfo;

	public bool isSetData;

	public string type;

	/// <summary>
	/// The base fill comes first. The splash stays hidden and the info text empty until the reveal.
	/// </summary>
	public override void setData(CharacterData cd, bool bRefreshNamePos = true)
	{
		isSetData = true;
		base.setData(cd, bRefreshNamePos);
		cardEffect.gameObject.SetActive(false);
		if (lblInfo != null)
		{
			lblInfo.text = string.Empty;
		}
	}

	public void startEffect()
	{
		animSpin.Play();
		Invoke("startSound", 0.7f);
		Invoke("startSplashEffect", 1f);
	}

	public void startSound()
	{
		SoundManager.GetInstance().card_get.PlaySound();
	}

	public void startSplashEffect()
	{
		cardEffect.gameObject.SetActive(true);
		cardEffect.Play();
		viewCard();
	}

	public void viewCard()
	{
		grade.gameObject.SetActive(true);
		if (lblInfo != null)
		{
			lblInfo.gameObject.SetActive(true);
		}
	}

	public void setOpenCard(string type)
	{
		this.type = type;
		// Unlisted types, including null, fall to the default back.
		switch (type)
		{
		case "S":
		case "A":
		case "BEST":
		case "MONTHLY":
		case "MONTHLY_R":
			cardBack.spriteName = "card_character_back02";
			if (lblTap != null)
			{
				lblTap.text = "캐릭터 카드를 탭하세요!";
			}
			break;
		case "SK_S":
		case "SK_BEST":
			cardBack.spriteName = "card_skill_back";
			if (lblTap != null)
			{
				lblTap.text = "스킬 카드를 탭하세요!";
			}
			break;
		default:
			cardBack.spriteName = "card_character_back";
			if (lblTap != null)
			{
				lblTap.text = "캐릭터 카드를 탭하세요!";
			}
			break;
		}
	}

	public void reset()
	{
		isSetData = false;
		animSpin.transform.localRotation = Quaternion.identity;
		if (lblTap != null)
		{
			lblTap.gameObject.SetActive(true);
		}
		if (lblInfo != null)
		{
			lblInfo.gameObject.SetActive(false);
		}
		grade.gameObject.SetActive(false);
	}
}
