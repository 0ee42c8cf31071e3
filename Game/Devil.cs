/*
 * Raises short-lived warning bubbles for upcoming hurdles and plays an alarm with each one. Init
 * parks the sprite and every bubble off screen. StartHovering sets isStart, and from then on
 * Update calls CheckMultiMap and CheckRemoveTalk each frame while a player exists. CheckMultiMap
 * walks main.mapMultiHurdleData rows from the nextStartIndex cursor up to main.mapStartIndex + 35.
 * For each matching hurdle it places the next bubble from talks and stamps an expiry time, which
 * CheckRemoveTalk later acts on. AddMapStartIndex shares the same cursor and can move it directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Devil : FieldObject
{
	public bool isStart;
	public GameObject train;
	public GameObject sp_train;
	public GameObject sp_devil;
	/// <summary>
	/// talks and talkRemoveTime are used as parallel arrays indexed together, so their lengths must
	/// match. A value of 0 in talkRemoveTime means that slot has nothing pending.
	/// </summary>
	public FieldObject[] talks = new FieldObject[10];
	public int talkIndex;
	public float[] talkRemoveTime = new float[10];

	private float _rx;
	private float _ry;
	private float _trx;
	private float _try;
	private string _status;
	private int[] _removeStacks;		
	private int CheckRemoveTalk_i;
	private float _distance;
	private int nextStartIndex;
	private int checkmapI;
	float[] hurdleVal;
	List<int[]> multiHurdleVal;
	int index;
	float cloudXPosition;
	
	public void Init()
	{
		sp_train = transform.parent.Find("sp_train").gameObject;
		sp_devil = transform.Find("sp_devil").gameObject;
		train.SetActive(true);
		sp_train.SetActive(true);
		sp_devil.SetActive(true);
		
		main.InitRightCloud();
		nextStartIndex = 0;		
		isStart = false;
		// Parks the devil sprite off screen until something repositions it.
		x = y = -1000;		
		RenderPosition();		

		_removeStacks = new int[5];
		for(int i = 0 ; i < talks.Length ; i ++)
		{
			// Bubbles are parked at x 13000 and stacked 120 apart in y; for example, slot 3 sits
			// at y 430.
			talks[i].x = 13000;
			talks[i].y = 70 + i * 120;
			talks[i].RenderPosition();
		}
	}
	void Update()
	{
		// Does nothing while the game is paused during play.
		if(Time.timeScale == 0 && main.playStatus == Main.STATUS_PLAY)
			return;
		if(isStart && main.player != null)
		{
			CheckMultiMap();
			CheckRemoveTalk();
		}
	}
	void CheckRemoveTalk()
	{
		for(CheckRemoveTalk_i = 0 ; CheckRemoveTalk_i < talkRemoveTime.Length ; CheckRemoveTalk_i ++)
		{
			if(talkRemoveTime[CheckRemoveTalk_i] > 0 && Time.time > talkRemoveTime[CheckRemoveTalk_i])
			{
				talkRemoveTime[CheckRemoveTalk_i] = 0;
				talks[CheckRemoveTalk_i].x = 13000;
				talks[CheckRemoveTalk_i].RenderPosition();
			}
		}
	}
	void SetPosition()
	{
		// y bobs around 500 by up to 70. The angle passed to MathDatas.Sin is Time.time * 120,
		// truncated to int.
		y = 500 + MathDatas.Sin((int)(Time.time * 120)) * 70;		
		
		// Beyond distance 800000, x slides left by 950 for every 200000. At 900000, _distance is
		// 100000, which gives x = 1500 - 475 = 1025. There is no clamp past that point.
		_distance = main.distance - (800000);
		if(_distance > 0)
		{
			x = 1500 - ((_distance / 200000) * 950);			
		}
		else
		{
			x = 1500;			
		}
		RenderPosition();
	}

	public void Hide()
	{		
		train.SetActive(false);
		sp_train.SetActive(false);
		sp_devil.SetActive(false);
	}
	public void StartHovering()
	{
		isStart = true;		
		_status = "hovering";
	}
	public void GrapTrain()
	{
		
		train.SetActive(true);		
	}
	IEnumerator PlaySoundAlarm()
	{
		yield return new WaitForSeconds(0.5f);
		SoundManager.GetInstance().alarm.PlaySound(true, false);
	}
	public void Ready(string type_p)
	{
		if(_status == "hovering")
		{			
			_status = "ready";					
		}
	}
	
	public void AddMapStartIndex(int index_p)
	{		
		// Returns early unless there are at least 35 rows and the window mapStartIndex to
		// mapStartIndex + 35 lies inside the data. This is the same guard CheckMultiMap uses.
		if(main.mapMultiHurdleData == null || main.mapMultiHurdleData.Count < 35 || main.mapStartIndex + 35 >= main.mapMultiHurdleData.Count || main.mapStartIndex < 0)
		{
			return;
		}
		
		if(main.player.isDash == false && main.mapMultiHurdleData.Count > 10)
		{
			// Moves the cursor by index_p rows, floored at 0, so CheckMultiMap resumes from there.
			// This has no effect while the player is dashing.
			nextStartIndex += index_p;
			if(nextStartIndex < 0) nextStartIndex = 0;
		}		
	}
	void CheckMultiMap()
	{		
		if(main.mapMultiHurdleData == null || main.mapMultiHurdleData.Count < 35 || main.mapStartIndex + 35 >= main.mapMultiHurdleData.Count || main.mapStartIndex < 0)
		{
			return;
		}
		
		if(main.player.isDash == false && main.mapMultiHurdleData.Count > 10)
		{			
			// A cursor lagging more than 35 rows is jumped forward, which bounds one frame's scan
			// to 70 rows. For example, with mapStartIndex 100 and cursor 10, the cursor becomes 65
			// and rows 65 to 134 are scanned.
			if(main.mapStartIndex > 35 && nextStartIndex < main.mapStartIndex - 35)
			{
				nextStartIndex = main.mapStartIndex - 35;
			}
			while(nextStartIndex < main.mapStartIndex + 35)
			{
				// Each entry is an int[]: [0] is the hurdle code, and [1] is the y that the bubble
				// is placed at, plus 20. Values of [1] below 0 are skipped.
				multiHurdleVal = main.mapMultiHurdleData[nextStartIndex];
				if(multiHurdleVal != null)
				{
					for(index = 0 ; index < multiHurdleVal.Count; index ++)
					{
						if(multiHurdleVal[index][0] > 0 )
						{
							if(multiHurdleVal[index][0] < 100 )
							{
							}
							else if(multiHurdleVal[index][0] < 300)
							{
							}
							else if(multiHurdleVal[index][0] < 400)
							{
							}
							else if(multiHurdleVal[index][0] < 500)
							{
								// && binds tighter than ||, so code 401 always passes, while 403
								// passes only when the playing character's bloodType is "2".
								if(multiHurdleVal[index][0] == 401 || multiHurdleVal[index][0] == 403 && (PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == "CHAR2".Substring(4)))
								{
									if(multiHurdleVal[index][1] > -1 && main.playStatus == Main.STATUS_PLAY && !main.itemStatusManager.isHurdleLockOn)
									{
										// While a boss is on (any type but NONE) the whole
										// scan stops without advancing nextStartIndex, so these
										// rows are scanned again on a later frame.
										if(main.bossManager.GetCurrentType() != FieldBossManager.TYPE.NONE)
										{
											return;
										}
										// Bubble x follows the right cloud plus 1080, capped at
										// 1280. A cloud at x 0 gives 1080; a cloud at x 500 gives
										// 1280.
										cloudXPosition = main.rightCloud.transform.localPosition.x;
										// talks is used as a ring, so an eleventh bubble reuses
										// the oldest slot. The index is advanced before use, so
										// with talkIndex at 0 the first bubble lands in slot 1.
										talkIndex ++;
										if(talkIndex >= talks.Length)
											talkIndex = 0;
										talks[talkIndex].x = Mathf.Min(cloudXPosition + 1080, 1280);
										talks[talkIndex].y = multiHurdleVal[index][1] + 20;
										talks[talkIndex].scaleX = talks[talkIndex].scaleY = 1.2f;
										if(multiHurdleVal[index][0] == 403)
										{
											talks[talkIndex].scaleX = talks[talkIndex].scaleY = 1.7f;
										}
										talks[talkIndex].RenderPosition();
										talks[talkIndex].RenderScale();
										// The bubble is cleared by CheckRemoveTalk 0.8 seconds
										// later.
										talkRemoveTime[talkIndex] = Time.time + 0.8f;
										SoundManager.GetInstance().alarm.PlaySound(true, false);
									}
									
								}
							}
						}
					}
					
				}
				nextStartIndex++;
				
			}
		
		}
	}
}
