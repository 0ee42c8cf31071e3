/*
 * Runs a scripted tutorial as a list of distance triggers. Init builds the steps, and
 * ManageTutorialStep, called repeatedly, fires the next step once the run reaches its distance.
 * Firing a step starts its text in the talk box and, for steps that wait, pauses time.
 * UpdateNowTalk reveals the text in chunks and then sets the waiting status 99, after which a
 * finger hint appears. OnTouch then resumes play and queues a jump for jump steps. The last step
 * completes the tutorial and ends the game into the ranking screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {
	
	/// <summary>
	/// Step types. NOSTOP shows text while play continues. JUMP and CONTINUE pause until a touch,
	/// and JUMP also jumps on resume. END finishes the tutorial.
	/// </summary>
	private const int TYPE_TALK_AND_NOSTOP = 0;
	private const int TYPE_TALK_AND_JUMP = 1;
	private const int TYPE_TALK_AND_CONTINUE = 2;
	private const int TYPE_TALK_AND_END = 10;
	
	private Main _main;
	private List<TutorialData> _tutorialSteps;
	private int _totalStep;
	private int _step;
	/// <summary>
	/// Holds the waiting step's type while its text is being revealed, 99 once the text is complete
	/// and a touch is awaited, and 0 otherwise.
	/// </summary>
	private int _status;
	/// <summary>
	/// Kept so OnTouch can still recognise a jump step after _status has become 99.
	/// </summary>
	private int _savedStatus;
	/// <summary>
	/// Seconds since the current talk began. It advances by the fixed step, so it keeps growing
	/// while the time scale is 0. Touches count only after _touchLimitTime.
	/// </summary>
	private float _touchableTime;
	private float _touchLimitTime;
	private float _touchAnimationTime;
	private bool _isTouchAnimationFlip;
	// Temp ItemStep
	public int tutorialItemStep;
	
	public UILabel talkLabel;
	public GameObject pnlTalkBack;
	public tk2dAnimatedSprite finger;

	public bool isTutorialLock;

	public bool isPlayTutorialBGM;

	private bool _isJumpReservation;
	void Start()
	{
		pnlTalkBack.SetActive(false);
		finger.gameObject.SetActive(false);
		isTutorialLock = false;

		_touchLimitTime = 1.2f;
	}

	public void Init()
	{
		isTutorialLock = false;
		isPlayTutorialBGM = false;
		_status = 0;
		_main = Main.GetInstance();
		// Puts the player at a fixed speed and position for the scripted run.
		_main.player.speed = 710;
		_main.player.x = 125;
		_main.player.baseX = (Xfloat)125;
		pnlTalkBack.SetActive(false);
		_step = 0;
		tutorialItemStep = 0;
		
		_tutorialSteps = new List<TutorialData>();
		// Steps must stay in ascending distance order, because ManageTutorialStep only checks the
		// entry at _step.
		_tutorialSteps.Add(new TutorialData(1001, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_0));
		_tutorialSteps.Add(new TutorialData(1201, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_1));
		_tutorialSteps.Add(new TutorialData(2703, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_2));
		_tutorialSteps.Add(new TutorialData(3203, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_3));
		_tutorialSteps.Add(new TutorialData(3703, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_4));
		_tutorialSteps.Add(new TutorialData(3800, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_5));
		_tutorialSteps.Add(new TutorialData(5076, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_6));
		_tutorialSteps.Add(new TutorialData(5319, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_7));
		_tutorialSteps.Add(new TutorialData(6265, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_8));
		_tutorialSteps.Add(new TutorialData(8007, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_9));
		_tutorialSteps.Add(new TutorialData(8447, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_10));
		_tutorialSteps.Add(new TutorialData(9555, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_11));
		_tutorialSteps.Add(new TutorialData(10902, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_12));
		_tutorialSteps.Add(new TutorialData(12007, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_13));
		_tutorialSteps.Add(new TutorialData(12871, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_14));
		_tutorialSteps.Add(new TutorialData(14762, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_15));
		_tutorialSteps.Add(new TutorialData(16587, TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_16));
		_tutorialSteps.Add(new TutorialData(17641, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_17));
		_tutorialSteps.Add(new TutorialData(18541, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_18));
		_tutorialSteps.Add(new TutorialData(21803, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_19));
		_tutorialSteps.Add(new TutorialData(21905, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_20));
		_tutorialSteps.Add(new TutorialData(22300, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_22));
		_tutorialSteps.Add(new TutorialData(25054, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_23));
		_tutorialSteps.Add(new TutorialData(28103, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_26));
		_tutorialSteps.Add(new TutorialData(28604, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_27));
		_tutorialSteps.Add(new TutorialData(29105, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_28));
		_tutorialSteps.Add(new TutorialData(29606, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_29));
		_tutorialSteps.Add(new TutorialData(31403, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_30));
		_tutorialSteps.Add(new TutorialData(32403, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_31));
		_tutorialSteps.Add(new TutorialData(33903, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_32));
		_tutorialSteps.Add(new TutorialData(35503, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_33));
		_tutorialSteps.Add(new TutorialData(37753, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_34));
		_tutorialSteps.Add(new TutorialData(38203, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_35));
		_tutorialSteps.Add(new TutorialData(39003, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_37));
		_tutorialSteps.Add(new TutorialData(41003, TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_38));
		_tutorialSteps.Add(new TutorialData(41203, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_39));
		_tutorialSteps.Add(new TutorialData(43303, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_40));
		_tutorialSteps.Add(new TutorialData(47003, TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_51));
		// The END step carries no text. Any step placed after it would never fire, since reaching
		// it locks the tutorial.
		_tutorialSteps.Add(new TutorialData(48503, TYPE_TALK_AND_END, string.Empty));
		
		_totalStep = _tutorialSteps.Count;
	}


	public void ManageTutorialStep()
	{
		if(isTutorialLock == false)
		{
			
			//Perform JumpReservation
			if(_isJumpReservation == true && Time.deltaTime > 0)
			{
				_main.player.Jump();
				_isJumpReservation = false;
			}
			
			if(isPlayTutorialBGM == false)
			{
				// Music starts once, as soon as the clip is assigned. The flag keeps later calls
				// from restarting it.
				if(SoundManager.GetInstance().bgm_play != null)
				{
					isPlayTutorialBGM = true;
					SoundManager.GetInstance().bgm_play.PlayBGM();
				}
			}

			if(_totalStep > _step)
			{
				// At most one step fires per call. Setting distance back to the trigger value
				// places each step at its exact spot, even if the run overshot it.
				if(_main.distance >= _tutorialSteps[_step].distance)
				{
					_main.distance = (Xfloat)_tutorialSteps[_step].distance;
					
					if(_tutorialSteps[_step].type == TYPE_TALK_AND_END)
					{
						pnlTalkBack.SetActive(false);
						finger.gameObject.SetActive(false);
						gameObject.SetActive(false);
						
						PlayerInfo playerInfo = PlayerInfo.GetInstance();
						PlayerInfo.GetInstance().CompleteTutorial();
						
						UIManager.GetInstance().rankingTitle.showType = RankingManager.TYPE.NORMAL;
						Main.GetInstance().SetEndGame("ranking");
						isTutorialLock = true;

						if(!UISystemPopup.IsClosed())
						{
							UISystemPopup.GetInstance().Close();
						}

						return;
					}
					else
					{
						// NOSTOP steps leave _status at 0, so their text appears without pausing
						// and no touch is needed.
						if (_tutorialSteps[_step].type != TYPE_TALK_AND_NOSTOP)
						{
							_status = _tutorialSteps[_step].type;
							_savedStatus = _status;
							Time.timeScale = 0;
						}
						
						StartTalk(_tutorialSteps[_step].text, true);
						_step++;
					}
				}
			}
			
			// A value of -1 marks that no text reveal is in progress.
			if(_nowTalkTime > -1)
			{
				UpdateNowTalk();
			}
		}
		// Tutorial End
		else
		{
			// Once the tutorial is locked, every call forces normal time, so nothing stays paused
			// afterwards.
			Time.timeScale = 1;
		}
		
		_touchableTime += Time.fixedDeltaTime;
		
		// The finger hint shows only while a touch is awaited and the input delay has passed.
		// Every 0.5 seconds it replays the finger animation, alternating the argument between 0.7
		// and 0.1.
		if(_touchableTime > _touchLimitTime && _status == 99)
		{
			finger.gameObject.SetActive(true);
			
			_touchAnimationTime += Time.fixedDeltaTime;
			if(_touchAnimationTime > 0.5f)
			{
				_touchAnimationTime = 0;
				finger.Play(0.7f);
				_isTouchAnimationFlip = !_isTouchAnimationFlip;
				if(_isTouchAnimationFlip)
				{
					finger.Play(0.7f);
				}
				else
				{
					finger.Play(0.1f);
				}
			}
		}
		else
		{
			finger.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// isTouch_p is true for a press and false for a release. Input is ignored until
	/// _touchLimitTime has passed since the talk began. While waiting at status 99, a press resumes
	/// time, queues a jump for jump steps and clears the talk box. While text is still being
	/// revealed, a press shortens the delay between chunks to 0.001 and a release restores 0.05.
	/// </summary>
	public void OnTouch(bool isTouch_p)
	{
		if(isTutorialLock == false)
		{
			if(_touchableTime > _touchLimitTime)
			{
				if(_status == 99 && isTouch_p)
				{
					Time.timeScale = 1;
					if(_savedStatus == TYPE_TALK_AND_JUMP)
						_isJumpReservation = true;
					
					_status = 0;
					
					talkLabel.text = string.Empty;
					pnlTalkBack.SetActive(false);
					finger.gameObject.SetActive(false);
				}
				else if(_status > 0)
				{
					if(isTouch_p)
					{
						_nowTalkDelay = 0.001f;
					}
					else
					{
						_nowTalkDelay = 0.05f;
					} 
				}
			}
		}
	}
	
	/// <summary>
	/// With isImmediately_p true, the text starts empty and UpdateNowTalk reveals it in chunks.
	/// With false, the whole text is shown at once, and UpdateNowTalk still completes the step
	/// after one delay. Resetting _touchableTime gives each talk its own input delay.
	/// </summary>
	private void StartTalk(string talk_p, bool isImmediately_p)
	{
		_nowTalkText = talk_p;
		if(!isImmediately_p)
		{
			talkLabel.text = _nowTalkText;
			_nowTalkLength = _nowTalkText.Length;
		}
		else
		{
			_nowTalkLength = 0;
		}
		
		_nowTalkTime = 0;
		_nowTalkDelay = 0.05F;
		
		pnlTalkBack.SetActive(true);
		_touchableTime = 0;
	
	}
	
	private string _nowTalkText;
	private int _nowTalkLength;
	private float _nowTalkTime = -1;
	private float _nowTalkDelay;
	
	/// <summary>
	/// Each time _nowTalkDelay passes, it shows the current prefix and then grows it by 100
	/// characters, clamped to the text length. A 230-character text shows 0, 100, 200 and then 230
	/// characters. On that last call the length matches, so a pausing step moves to status 99 and
	/// the reveal stops.
	/// </summary>
	private void UpdateNowTalk()
	{
		_nowTalkTime += Time.fixedDeltaTime;
		
		if(_nowTalkTime > _nowTalkDelay)
		{
			talkLabel.text = _nowTalkText.Substring(0,_nowTalkLength);
			if(_nowTalkLength == _nowTalkText.Length)
			{
				if(_status > 0)
				{
					_status = 99;
				}
				_nowTalkTime = -1;
			}
			else
			{
				_nowTalkLength += 100;
				if(_nowTalkLength > _nowTalkText.Length)
				{
					_nowTalkLength = _nowTalkText.Length;
				}
				_nowTalkTime = 0;
			}
		}
	}
}


/// <summary>
/// One tutorial trigger: the run distance where it fires, its step type and the text to show.
/// </summary>
class TutorialData
{
	public float distance;
	public int type;
	public string text;

	
	public TutorialData(float distance_p, int type_p, string text_p)
	{
		distance = distance_p;
		type = type_p;
		text = text_p;
	}
}
