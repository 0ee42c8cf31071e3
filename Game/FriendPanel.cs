/*
 * Shows a friend's panel at that friend's recorded distance. It scrolls in from the right, and
 * once the player passes it, it pops, plays a sound, records the friend's photo URL and flies off
 * spinning.
 */
using UnityEngine;

public class FriendPanel : FieldObject
{
	public PhotoDownLoader face;

	public SimpleFriendData friendData;

	float _startX;

	public bool isStart;

	int _lastUserNum;

	bool _isFly;

	public int passingIndex;
	float _startDistance;

	public void Init(SimpleFriendData friendData_p)
	{
		gameObject.SetActive(true);
		friendData = friendData_p;
		face.init(friendData.faceurl, false);
		face.down(friendData.faceurl);

		StartFriendPanel();
	}

	public void StartFriendPanel()
	{
		isStart = true;
		_isFly = false;
		_startDistance = friendData.distance;
		// x equals 1300 when the field distance matches the friend's distance and falls as the
		// field scrolls past it.
		_startX = 1300;
		y = 300;

		rotation = 0;
		RenderRotation();

		// Cycles through 0 to 6, wrapping to 0 after 6.
		_lastUserNum++;
		if (_lastUserNum > 6)
		{
			_lastUserNum = 0;
		}
	}


	void Update()
	{
		if (isStart == true)
		{
			if (main.playStatus == Main.PLAYSTATUS.DIE_TRY4)
			{
				isStart = false;
				x = -1000f;
				RenderPosition();
			}
			else 
			{
				if (_isFly == false)
				{
					x = _startX - (main.distance - _startDistance);
					if (x < -500f)
					{
						isStart = false;
					}

					if (main.player.x > x)
					{
						_isFly = true;
						dy = 1500f;

						main.CreateFieldEffect("pop", x + 120f, y + 180f);
						SoundManager.GetInstance().passingFriend.PlaySound();
						main.passingFriendFaceUrls.Add(friendData.faceurl);
					}
				}
				else if (_isFly == true)
				{
					// dy falls by 100 each frame, not each second, while x and rotation advance by
					// time.
					dy -= 100f;

					x += (900f * Time.smoothDeltaTime);
					y += (dy * Time.smoothDeltaTime);
					rotation += 2400f * Time.smoothDeltaTime;
					RenderRotation();

					if (y < -500f)
					{
						// Once isStart is false, Update does nothing more, so the panel stays
						// where it last rendered.
						isStart = false;
					}

				}
				RenderPosition();
			}
		}
	}
}
