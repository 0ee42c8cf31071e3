/*
 * Fills one experience-booster shop entry. If rateTime, a DateTime tick value, has already passed,
 * the entry shows a free state. Otherwise it shows the time left until rateTime in the largest
 * fitting units, followed by the pack's info text, its price and a currency icon chosen from the
 * pack type.
 */
using System;
using UnityEngine;

public class UIPopupExpBoosterItem : MonoBehaviour
{
	public UIButton btn;

	public GameObject objFree;

	public GameObject objBuy;

	public UILabel lblTime;

	public UILabel lblCost;

	public UILabel lblInfo;

	public UISprite sprCost;

	private Vector3 vec3 = new Vector3(0.5f, 0.5f, 1f);

	private int _leftTotalSec;

	private int _tmpSec;

	private int _leftDay;

	private int _leftHour;

	private int _leftMin;

	public void SetPrice(P_RuneStonePack data, long rateTime)
	{
		if (rateTime < DateTime.Now.Ticks)
		{
			this.objFree.gameObject.SetActive(true);
			this.lblTime.text = TextDatas.EXP_BOOST_FREE;
			this.objBuy.gameObject.SetActive(false);
			return;
		}
		this.objFree.gameObject.SetActive(false);
		this.objBuy.gameObject.SetActive(true);
		// Ticks are 100 ns each, so dividing by 10,000,000 gives whole seconds. For example, 3725
		// s gives 0 days, 1 hour, 2 minutes and 5 seconds, which uses the hour/minute format with
		// "1" and "2".
		this._leftTotalSec = (int)((rateTime - DateTime.Now.Ticks) / 10000000L);
		this._tmpSec = this._leftTotalSec;
		this._leftDay = this._tmpSec / 86400;
		this._tmpSec %= 86400;
		this._leftHour = this._tmpSec / 3600;
		this._tmpSec %= 3600;
		this._leftMin = this._tmpSec / 60;
		this._tmpSec %= 60;
		// Seconds are shown only when less than an hour remains.
		if (this._leftDay > 0)
		{
			this.lblTime.text = string.Format(TextDatas.TIME_DAY_HOUR_MIN, new object[]
			{
				this._leftDay.ToString(),
				this._leftHour.ToString(),
				this._leftMin.ToString()
			});
		}
		else if (this._leftHour > 0)
		{
			this.lblTime.text = string.Format(TextDatas.TIME_HOUR_MIN, this._leftHour.ToString(), this._leftMin.ToString());
		}
		else if (this._leftMin > 0)
		{
			this.lblTime.text = string.Format(TextDatas.TIME_MIN_SEC, this._leftMin.ToString(), this._tmpSec.ToString());
		}
		else
		{
			this.lblTime.text = string.Format(TextDatas.TIME_SEC, this._tmpSec.ToString());
		}
		this.lblTime.text += TextDatas.EXPBOOST_FREE;
		this.lblInfo.text = data.info;
		this.lblCost.text = data.price.ToString();
		// Resets the icon's parent to half scale on every call; only "CP" sets it to full scale.
		// Any other type leaves the sprite name unchanged.
		this.sprCost.transform.parent.localScale = this.vec3;
		switch (data.type)
		{
		case "M":
			this.sprCost.spriteName = "gold";
			break;
		case "G":
			this.sprCost.spriteName = "ruby";
			break;
		case "CP":
			this.sprCost.spriteName = "icon_cp";
			this.sprCost.transform.parent.localScale = Vector3.one;
			break;
		}
		this.sprCost.MakePixelPerfect();
	}
}
