/*
 * Shows timed bonus pop-ups on three sprite slots and a countdown slider, all driven by real-time
 * counters. The show, show2Panel/show2 and showOne calls pick a sprite by bonus kind and start a
 * countdown. show, show2 and show2Panel also write a percentage label and center the pair under
 * objCenter. Update counts the timers down each frame and calls hide, which turns off each slot
 * whose counter has run out. The whole object is disabled once the two panel counters are spent
 * and the gauge flag is off. The most recent instance to run Awake is reachable through the static
 * instance property.
 */
using UnityEngine;

public class UICharAbilityDisplayer : MonoBehaviour
{
	public enum BONUS_KIND
	{
		ITEM_BONUS,
		START_DASH_BONUS,
		SKY_DASH_BONUS,
		FEVERTIME_BONUS,
		GIANT_BONUS,
		DISTANCEPANELHIT_BONUS,
		ALL_BONUS,
		ALL_BONUS_SHADOW_DASH,
		ALL_BONUS_2,
		FLY_SHIELD,
	}
	/// <summary>
	/// Indexed by (int)BONUS_KIND, so entry order must follow the enum: ten kinds, ten names, and a
	/// new kind needs its name at the same position.
	/// </summary>
	string[] bonusSprName =
	{
		"text_multiple_01",
		"text_multiple_02",
		"text_multiple_03",
		"text_multiple_04",
		"text_multiple_05",
		"text_multiple_06",
		"text_multiple_07",
		"text_multiple_08",
		"text_ingame_tiime_2",
		"text_effect_starwing200"
	};
	public UISprite spr;
	public UILabel bonusLabel;

	public float showDuration = 0.5f;
	/// <summary>
	/// Seconds left for spr and bonusLabel; set to showDuration by show.
	/// </summary>
	private float showTimeCount = 0;

	/// <summary>
	/// Seconds left for the second panel and for sprOne; set by show2Panel and showOne.
	/// </summary>
	private float showTimeCount2 = 0;
	private float currTime2 = 0;
	private float lastTime2 = 0;

	/// <summary>
	/// Remaining and starting gauge time; their ratio is the slider fill.
	/// </summary>
	private float showGaugeCount = 0;
	private float showGaugeCountMax = 0;
	private float GaugeShowlastTime = 0;

	Xbool isTimeGauge = new Xbool(false);

	private static UICharAbilityDisplayer _instance = null;

	public static UICharAbilityDisplayer instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		hide ();
	}

	public void Reset()
	{
		showTimeCount = 0;
		
		showTimeCount2 = 0;
		currTime2 = 0;
		lastTime2 = 0;
		
		showGaugeCount = 0;
		showGaugeCountMax = 0;
		GaugeShowlastTime = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		// Skips paused frames; this also keeps the divisions below from dividing by zero.
		if (Time.timeScale == 0)
		{
			return;
		}
		// time to display.
		if(showTimeCount > 0)
		{
			// Dividing by timeScale turns scaled delta back into real time, so slow motion does
			// not stretch displays: at timeScale 0.5 a deltaTime of 0.008 removes 0.016.
			showTimeCount -= Time.deltaTime / Time.timeScale;
		}
		if(showTimeCount <= 0)
		{
			hide();
		}
		
		if(showTimeCount2 > 0)
		{
			showTimeCount2 -= Time.deltaTime / Time.timeScale;
		}
		if(showTimeCount2 <= 0)
		{
			hide();
		}
		
		if(showGaugeCount > 0)
		{
			showGaugeCount -= Time.deltaTime / Time.timeScale;
		}
		if(showGaugeCount <= 0)
		{
			hide();
		}

		if (isTimeGauge) {
			if (!timeGauge.gameObject.activeSelf) {
				timeGauge.gameObject.SetActive (true);
			}

			// The gauge only stays up while the second panel is showing; once that panel expires,
			// the flag clears and the slider hides.
			if(showTimeCount2 > 0 && showGaugeCountMax > 0)
			{
				// For example, a max of 10 with 2.5 left gives a slider value of 0.25.
				timeGauge.sliderValue = showGaugeCount / showGaugeCountMax;
			}
			else
			{
				isTimeGauge.Set(false);
				timeGauge.gameObject.SetActive (false);
			}
		} else {
			if(timeGauge.gameObject.activeSelf)
			{
				timeGauge.gameObject.SetActive(false);
			}
		}
	}

	public void show( BONUS_KIND kind, float multiScore)
	{
		// Turns a factor into a percent: 1.5 becomes 150, shown as "*150%".
		multiScore *= 100;

		this.gameObject.SetActive(true);
		spr.gameObject.SetActive(true);
		bonusLabel.gameObject.SetActive(true);
		
		spr.spriteName = bonusSprName[(int)kind];
		spr.MakePixelPerfect ();

		showTimeCount = showDuration;
		
		bonusLabel.text = "*"+(int)multiScore+"%";

		// Adds the label and sprite widths and shifts their parent left by half from objCenter, so
		// the pair is centered: widths 80 and 120 move it 100 left.
		m_ObjBound = NGUIMath.CalculateAbsoluteWidgetBounds( bonusLabel.transform );
		tmpW  = m_ObjBound.max.x - m_ObjBound.min.x;
		m_ObjBound = NGUIMath.CalculateAbsoluteWidgetBounds( spr.transform );
		tmpW += m_ObjBound.max.x - m_ObjBound.min.x;
		tmpVPos = objCenter.transform.position;
		tmpVPos.x -= (tmpW / 2);

		bonusLabel.gameObject.transform.parent.transform.position = tmpVPos;
	}

	/// <summary>
	/// A duration of zero or less falls back to showDuration. The label is blanked and, when
	/// posCheck is set, the sprite is centered alone.
	/// </summary>
	public void show2Panel(BONUS_KIND kind, float multiScore, float showDuration_p, bool posCheck = true)
	{
		multiScore *= 100;

		this.gameObject.SetActive(true);
		spr2.gameObject.SetActive(true);

		spr2.spriteName = bonusSprName[(int)kind];
		spr2.MakePixelPerfect ();
		
		if (showDuration_p > 0)
		{
			showTimeCount2 = showDuration_p;
		}
		else
		{
			showTimeCount2 = showDuration;
		}
		
		bonusLabel2.text = string.Empty;
		if(posCheck)
		{
			EditPos ();
		}
	}
	/// <summary>
	/// show2 prints multiScore as given: its caller passes the factor already multiplied by 100
	/// (a factor of 3 shows as "*300%").
	/// </summary>
	public void show2(BONUS_KIND kind, float multiScore, float showDuration_p)
	{
		show2Panel (kind, multiScore, showDuration_p, false);

		bonusLabel2.gameObject.SetActive(true);
		
		bonusLabel2.text = "*"+(int)multiScore+"%";

		EditPos ();
	}

	/// <summary>
	/// Centers the second label and sprite the same way show does, placed 25 units below objCenter.
	/// </summary>
	private void EditPos()
	{
		m_ObjBound = NGUIMath.CalculateAbsoluteWidgetBounds( bonusLabel2.transform );
		tmpW2  = m_ObjBound.max.x - m_ObjBound.min.x;
		m_ObjBound = NGUIMath.CalculateAbsoluteWidgetBounds( spr2.transform );
		tmpW2 += m_ObjBound.max.x - m_ObjBound.min.x;
		
		tmpVPos2 = objCenter.transform.position;
		tmpVPos2.x -= (tmpW2 / 2);
		tmpVPos2.y -= 25;
		bonusLabel2.gameObject.transform.parent.transform.position = tmpVPos2;
	}

	/// <summary>
	/// Shares the showTimeCount2 counter, but hide() turns sprOne off according to showGaugeCount.
	/// </summary>
	public void showOne(BONUS_KIND kind, float multiScore, float showDuration_p)
	{
		multiScore *= 100;
		
		this.gameObject.SetActive(true);
		sprOne.gameObject.SetActive(true);
		
		sprOne.spriteName = bonusSprName[(int)kind];
		sprOne.MakePixelPerfect ();
		
		if (showDuration_p > 0)
		{
			showTimeCount2 = showDuration_p;
		}
		else
		{
			showTimeCount2 = showDuration;
		}
	}

	/// <summary>
	/// Each slot is turned off only when its own counter is at or below zero, so a running display
	/// survives calls made for another one.
	/// </summary>
	public void hide()
	{
		if(showTimeCount <= 0)
		{
			spr.gameObject.SetActive(false);
			bonusLabel.gameObject.SetActive(false);
		}
		if(showTimeCount2 <= 0)
		{
			spr2.gameObject.SetActive(false);
			bonusLabel2.gameObject.SetActive(false);
		}
		if(showGaugeCount <= 0)
		{
			sprOne.gameObject.SetActive(false);
		}
		
		// 다 내려갔으면 
		if( showTimeCount <= 0 && 
		    showTimeCount2 <= 0 && 
		    isTimeGauge == false ) {
			this.gameObject.SetActive(false);
		}
	}

	public UISprite spr2;
	public UILabel bonusLabel2;
	public UISprite sprOne;
	public UISlider timeGauge;
	public GameObject objCenter;

	/// <summary>
	/// A positive duration starts the gauge at full; zero or less turns the flag off, and Update
	/// then hides the slider.
	/// </summary>
	public void showTimeGauge(float showDuration_p)
	{
		if (showDuration_p > 0)
		{
			isTimeGauge.Set(true);
			showGaugeCount = showGaugeCountMax = showDuration_p;
		}
		else
		{
			isTimeGauge.Set(false);
		}
	}
	
	/// <summary>
	/// Clears both panel timers and the gauge flag so hide() switches everything off;
	/// showGaugeCount keeps its value.
	/// </summary>
	public void hideAll()
	{
		isTimeGauge.Set (false);
		
		showTimeCount2 = 0;
		showTimeCount = 0;
		hide ();
	}


	/// <summary>
	/// Scratch values reused by show and EditPos for measuring and positioning.
	/// </summary>
	public Bounds m_ObjBound;
	private Vector3 tmpVPos = new Vector3(0, 0, 0);
	private float tmpW = 0;
	private Vector3 tmpVPos2 = new Vector3(0, 0, 0);
	private float tmpW2 = 0;
}
