using UnityEngine;

/// <summary>
/// One row of the upgrade table: perk durations and rates plus the bonus percentages.
/// </summary>
public class LevelInfo {
	public Xfloat	timeMagnet;			// 자석: 증가시키는 시간(초단위)
	public Xfloat	timeBigStar;		// 빅스타: 증가시키는 시간(초단위)
	public Xfloat	timeBig;			// 거대화: 증가시키는 시간(초단위)
	public Xfloat	timeBooster;		// 부스터: 증가시키는 부스터 계수
	public Xfloat	rateWingCoin;		// 날개별풍선 획득률: 기존 확률에 추가되는 계수(30은 30%)
	
	public Xfloat   bonusScorePercent;
	public Xfloat   bonusMoneyPercent;
	
	public int     stepMagnet;			// 자석: 계산 방식(1:매레벨마다, 2:2레벨마다, 10:10레벨마다 ...)
	public int     stepBridge;			// 빅스타: 계산 방식(1:매레벨마다, 2:2레벨마다, 10:10레벨마다 ...)
	public int	stepBig;			// 거대화: 계산 방식(1:매레벨마다, 2:2레벨마다, 10:10레벨마다 ...)
	public int     stepBooster;		// 부스터: 계산 방식(1:매레벨마다, 2:2레벨마다, 10:10레벨마다 ...)
	public int     stepWingCoin;		// 나레별풍선 획득률: 계산 방식(1:매레벨마다, 2:2레벨마다, 10:10레벨마다 ...)

	public LevelInfo ()
	{
	}
	
	public void InitToBase()
	{
	
	    timeMagnet   = 5f;
	    timeBigStar  = 5f;
	    rateWingCoin = 60f;
	    timeBig      = 5f;
	    timeBooster  = 1f;
	    stepMagnet   = 1;
	    stepBridge   = 1;
	    stepWingCoin = 1;
	    stepBig      = 1;
	    stepBooster  = 1;
		
		// bonusMoneyPercent is not set here and starts at its default; LevelDatas sets both
		// bonuses on every level.
		bonusScorePercent = 0f;
	}

	/// <summary>
	/// A copy taken field by field; any new field must also be added here, or clones will lose its
	/// value.
	/// </summary>
	public LevelInfo Clone()
	{
		return new LevelInfo()
		{
			timeMagnet          = timeMagnet,
			timeBigStar         = timeBigStar,
			timeBig             = timeBig,
			timeBooster         = timeBooster,
			rateWingCoin        = rateWingCoin,
			stepMagnet          = stepMagnet,
			stepBridge          = stepBridge,
			stepBig             = stepBig,
			stepBooster         = stepBooster,
			stepWingCoin        = stepWingCoin,
			bonusScorePercent   = bonusScorePercent,
			bonusMoneyPercent   = bonusMoneyPercent,
		};
	}
}
