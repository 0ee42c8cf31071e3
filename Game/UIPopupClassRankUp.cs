/*
 * Plays the class rank-up celebration. Open resets the labels to zero, plays a sound and a
 * bounce-in scale on the level badge, and 0.5 s later View reads the new level and rewards from
 * GAME_DATA as targets. Update then counts the shown gold, shoes and bonus values toward those
 * targets on every second frame. The cur, new, text and step fields are the state shared by View
 * and Update.
 */
using UnityEngine;
using System;

public class UIPopupClassRankUp : UIPopupBase {

	public UISprite spRewardPriceType;

	public UILabel lblClassLevel;
	public UILabel lblClassLevelBonus;
	public UILabel lblRewardMoney;
	public UILabel lblRewardLife;
	public UIButton btnClose;

	private int curGold = 0;
	private int curShoes = 0;
	private int curBonus = 0;

	private int newGold = 0;
	private int newShoes = 0;
	private int newBonus = 0;

	/// <summary>
	/// Last value shown on each label; Update copies it into the matching cur field, advances it
	/// and writes it back.
	/// </summary>
	private int textGold = 0;
	private int textShoes = 0;
	private int textBonus = 0;

	/// <summary>
	/// Per-tick increments set in View: 5% of the target rounded up for gold and bonus, 1 for
	/// shoes.
	/// </summary>
	private int goldIncreaseStep;
	private int shoesIncreaseStep;
	private int bonusIncreaseStep;

	private int delayCnt = 0;

	public UISprite pnlLevelBg;

	private Vector3 tmpVec;

	// Use this for initialization
	void Start () {
		// Removing before adding keeps OnClose registered only once.
		UIEventListener.Get (btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get (btnClose.gameObject).onClick += OnClose;

		// Replaces any earlier rotation tween with an endless 3-second full turn of the level
		// background.
		if(pnlLevelBg.gameObject.GetComponent<MyTweenRotation>() != null)
			Destroy(pnlLevelBg.gameObject.GetComponent<MyTweenRotation>());
		MyTweenRotation mr = pnlLevelBg.gameObject.AddComponent<MyTweenRotation>();
		mr.from = Vector3.zero;
		mr.to = new Vector3(0, 0, 360);
		mr.style = UITweener.Style.Loop;
		mr.duration = 3;
	}
	
	// Update is called once per frame
	void Update () {
		// Counters advance only on every second frame.
		++delayCnt;
		if (delayCnt % 2 != 0)
			return;
		delayCnt = 0;

		curGold = textGold;

		if (curGold != newGold) {
			// Snaps to the target once it is within two steps; for a target of 1000 and step 50,
			// the value climbs by 50 to 900, where the gap of 100 is within two steps, so it jumps
			// to 1000.
			if(Math.Abs(newGold - curGold) <= Math.Abs(goldIncreaseStep * 2)) {
				curGold = newGold;
			} else {
				curGold += goldIncreaseStep;
			}
			lblRewardMoney.text = string.Format("x{0}",UIManager.GetCommaScore(curGold));
			textGold = curGold;
		}

		curShoes = textShoes;

		if (curShoes != newShoes) {
			if(Math.Abs(newShoes - curShoes) <= Math.Abs(shoesIncreaseStep * 2)) {
				curShoes = newShoes;
			} else {
				curShoes += shoesIncreaseStep;
			}
			lblRewardLife.text = string.Format("x{0}",UIManager.GetCommaScore(curShoes));
			textShoes = curShoes;
		}

		curBonus = textBonus;

		if (curBonus != newBonus) {
			if(Math.Abs(newBonus - curBonus) <= Math.Abs(bonusIncreaseStep * 2)) {
				curBonus = newBonus;
			} else {
				curBonus += bonusIncreaseStep;
			}
			lblClassLevelBonus.text = string.Format ("+{0}%", UIManager.GetCommaScore (curBonus));
			textBonus = curBonus;
		}
	}

	public override void Open ()
	{
		base.Open ();

		SoundManager.GetInstance ().class_up.PlaySound ();

		gameObject.SetActive (true);

		lblClassLevel.text = string.Empty;
		lblClassLevelBonus.text = "+0%";
		lblRewardLife.text = "x0";
		lblRewardMoney.text = "x0";
		
		// Everything restarts at zero so a reopened popup counts up again; targets stay zero until
		// View runs, so nothing moves in the first 0.5 s.
		delayCnt = 0;
		curGold = curShoes = curBonus = 0;
		textGold = textBonus = textShoes = 0;
		newGold = newShoes = newBonus = 0;
		textGold = curGold;
		textShoes = curShoes;
		textBonus = curBonus;
		pnlLevelBg.MakePixelPerfect ();

		Vector3 scale = pnlLevelBg.transform.localScale;

		// Brings the badge forward in z and replaces any earlier TweenScale with a 0.7 s BounceIn
		// from 3.5 times its size down to its normal scale.
		pnlLevelBg.transform.localPosition = new Vector3(pnlLevelBg.transform.localPosition.x, pnlLevelBg.transform.localPosition.y, -120f);

		if(pnlLevelBg.gameObject.GetComponent<TweenScale>() != null)
			Destroy(pnlLevelBg.gameObject.GetComponent<TweenScale>());
		TweenScale ts = pnlLevelBg.gameObject.AddComponent<TweenScale>();
		ts.from = new Vector3(scale.x * 3.5f, scale.y * 3.5f, 1);
		ts.to = scale;
		ts.duration = 0.7f;
		ts.method = UITweener.Method.BounceIn;
		ts.Play (true);

		// View runs 0.5 s later, while the 0.7 s bounce is still playing.
		Invoke ("View", 0.5f);
	}

	private void View()
	{
		// The displayed level is rankPointLevel plus one.
		lblClassLevel.text = string.Empty + (lormevex.GAME_DATA.localUser.rankPointLevel + 1);

		if (lormevex.GAME_DATA.levelBonus != 0) 
		{
			newBonus = lormevex.GAME_DATA.levelBonus;
		}
		
		// Gold and ruby rewards share lblRewardMoney and the icon; when both are nonzero, the ruby
		// value and layout are applied second and win. A zero field leaves its target at zero, so
		// that counter stays still.
		if (lormevex.GAME_DATA.rankUpMoney != 0) 
		{
			newGold = lormevex.GAME_DATA.rankUpMoney;
			spRewardPriceType.spriteName = "icon-coin";
			spRewardPriceType.MakePixelPerfect();
			tmpVec = spRewardPriceType.transform.localPosition;
			tmpVec.x = -68;
			spRewardPriceType.transform.localPosition = tmpVec;
			tmpVec = lblRewardMoney.transform.localPosition;
			tmpVec.x = -45;
			lblRewardMoney.transform.localPosition = tmpVec;
		}
		
		if (lormevex.GAME_DATA.rankUpGold != 0) 
		{
			newGold = lormevex.GAME_DATA.rankUpGold;
			spRewardPriceType.spriteName = "icon_money_ruby";
			spRewardPriceType.MakePixelPerfect();
			tmpVec = spRewardPriceType.transform.localPosition;
			tmpVec.x = -24;
			spRewardPriceType.transform.localPosition = tmpVec;
			tmpVec = lblRewardMoney.transform.localPosition;
			tmpVec.x = 30;
			lblRewardMoney.transform.localPosition = tmpVec;
		}
		
		if (lormevex.GAME_DATA.rankUpLife != 0) 
		{
			newShoes = lormevex.GAME_DATA.rankUpLife;
		}

		// Enlarges the currency icon 1.5 times from its current scale.
		tmpVec = spRewardPriceType.transform.localScale;
		tmpVec.x *= 1.5f;
		tmpVec.y *= 1.5f;
		spRewardPriceType.transform.localScale = tmpVec;

		// For example a bonus of 12 gives a step of ceil(0.6) = 1, and gold 1000 gives 50.
		bonusIncreaseStep = Mathf.CeilToInt(newBonus * 0.05f);
		goldIncreaseStep = Mathf.CeilToInt(newGold * 0.05f);
		shoesIncreaseStep = 1;	
	}

	private void OnClose(GameObject go)
	{
		// The popup is closed through UISystemPopup, not by deactivating this object here.
		UISystemPopup.GetInstance().Close();
	}

}
