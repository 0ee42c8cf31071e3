/*
 * Plays a scripted opening scene as a step machine, then hands over to the main game. Init must
 * run first, because isLock starts true and ManageIntroStory returns at once until Init clears it.
 * Each call to ManageIntroStory is counted as one frame. It moves _introStep from 0 to 6, flying
 * the devil past the train and the player while the player is held in place. Step 6 calls
 * EndIntroAndStartGame, which sets the step back to 0 and switches Main to MAIN. Whenever the
 * train is not in use, it is parked at (-1000, -1000).
 */
using UnityEngine;

public class IntroManager : MonoBehaviour {
	public bool isLock = true;
	/// <summary>
	/// Reset to Time.time at every step change, but read only in step 4, where it sets the phase of
	/// the hover wave.
	/// </summary>
	float _statusTimer;
	/// <summary>
	/// Counts calls made in step 0, which moves on at the 21st call, once the count is over 20.
	/// </summary>
	int _delayFrame;
	int _introStep;
	float _devilStopY;
	/// <summary>
	/// -999 means "not set yet". Init sets it, and the first frame of step 4 fills it in, so the
	/// sentinel is reset only by Init.
	/// </summary>
	float _devilHoveringStandardY;
	public Transform train;
	public Main main;
    /// <summary>
    /// Deadline for step 4. Step 0 rewrites it on every call, so the five seconds count from the
    /// frame that leaves step 0.
    /// </summary>
    float _limitTime;

	float _tmpCurveX;
	float _tmpCurveY;

	/// <summary>
	/// Target pool sizes: [0] is for coins, [1] is for effects at performance level 3, and [2] is
	/// for effects at other levels and for every other pool.
	/// </summary>
	private int[] _limitPreMakeNums = new int[3];
	public void Init() {
        isLock = false;

        main = Main.GetInstance();

        main.isIntro = true;
		_statusTimer = Time.time;
		_introStep = 0;
		_delayFrame = 0;
		_devilHoveringStandardY = -999;

        Main.GetInstance().player.speed = 300f;

		CameraManager.GetInstance().StartWideEffect();

        train.localPosition = new Vector3(-1000f, -1000f, 499f);

        Main.GetInstance().isRunLock = false;

        _limitPreMakeNums[0] = 200;
        _limitPreMakeNums[1] = 100;
        _limitPreMakeNums[2] = 15;
    }

    public void ManageIntroStory() {
		if ( isLock ) {
			return;
		}

		Main instance = Main.GetInstance();
		switch( _introStep ) {
			case 0:
                // Step 0 pins the player at x -250 and puts the train at (520, 290) on every call,
                // while the devil waits at (-250, 620).
                _limitTime = Time.time + 5f;
                _delayFrame++;
                instance.player.speed = 0f;
                instance.player.isFootHold = true;
                instance.player.Land();
                instance.player.x = -250f;
                instance.player.RenderPosition();
                train.transform.localPosition = new Vector3(520f, 290f, train.transform.localPosition.z);
                if ( _delayFrame > 20 ) {
                    // 20フレーム遅らせたら次へ。
                    // Go to the next step after a 20 frame delay.
                    _statusTimer = Time.time;
					_introStep = 1;

					SoundManager.GetInstance().opening.PlaySound();

                    // Sets the devil's speed so it would reach x 500 in half a second. The else
                    // branch keeps the devil at x -250, which gives dx = (500 + 250) * 2 = 1500
                    // per second.
                    instance.devil.dx = (500 - instance.devil.x) * 2;

                    // Runs only once, on the frame that leaves step 0.
                    FieldObjectInit();

                } else {
                    // それまでは次につながる準備のみ。
                    // Until then, only prepare for the next step.

					instance.devil.x = -250;
					instance.devil.y = 620;
					instance.devil.RenderPosition();
					instance.devil.train.SetActive( false );
                }


				break;
			case 1:
                instance.player.speed = 0;
                // Step 1 ends once the devil is more than 100 units past the train's x.
                if (train.transform.localPosition.x + 100f < instance.devil.x) {
					_statusTimer = Time.time;
					_introStep = 2;
				} else {
					instance.devil.x = instance.devil.x + instance.devil.dx * Time.smoothDeltaTime;
					// The Sin argument is 90 + (trainX - devilX) / (trainX + 250) * 90, truncated
					// to int. With the train at x 520 it is 180 when the devil is at -250 and 90
					// when the devil reaches 520. Y is then (620 - trainY) * (1 - Sin) + 240.
					instance.devil.y = ((620 - train.transform.localPosition.y) * (1f - MathDatas.Sin(90 + (int)((train.transform.localPosition.x - instance.devil.x) / (train.transform.localPosition.x + 250) * 90) ) ))+240;
					instance.devil.RenderPosition();
				}
				break;
			case 2:
                instance.player.speed = 0;
                _statusTimer = Time.time;
				// Step 2 lasts a single call: it nudges the devil forward and parks the train off
				// screen.
				_introStep = 3;
				instance.devil.x = instance.devil.x + 50 * Time.smoothDeltaTime;
				instance.devil.RenderPosition();
				train.transform.localPosition = new Vector3( -1000, -1000, train.transform.localPosition.z );
                break;
			case 3:
                instance.player.speed = 0;
                // Step 3 moves the devil on at dx until it is more than 300 units ahead of the
                // player.
                if (instance.player.x + 300 < instance.devil.x) {
					_statusTimer = Time.time;
					_devilStopY = instance.devil.y;
                    _introStep = 4;

                    train.transform.localRotation = Quaternion.identity;

				} else {
					instance.devil.x = instance.devil.x + instance.devil.dx * Time.smoothDeltaTime;
					// Eases y ten percent of the way to 300 on each call, for example from 570 to
					// 543.
					instance.devil.y = instance.devil.y + (300f - instance.devil.y) * 0.1f;
					instance.devil.RenderPosition();
				}
				break;
			case 4:


				// afeter over taken.

				instance.player.speed = 0;
                // Moves the player's x directly at 600 per second even though speed is 0; the
                // clamp at the end of the method caps x at 450.
                instance.player.x += 600 * Time.smoothDeltaTime;
                // Step 4 ends when the player is within 500 units of the devil or when the
                // five-second deadline passes.
                if (instance.player.x  + 500 > instance.devil.x || Time.time>_limitTime) {
					_statusTimer = Time.time;
					_introStep = 5;
					// Doubles the devil's speed for the exit, for example from 1500 to 3000.
					instance.devil.dx = instance.devil.dx * 2;
                } else {
					float hoveringY = Mathf.Cos( 5 * ( Time.time - _statusTimer ) ) * 50f;
					if ( _devilHoveringStandardY == -999 ) {
						// The first hover frame comes about one frame after _statusTimer, so
						// hoveringY is close to 50 and the offset close to -50. The devil
						// therefore starts near _devilStopY and swings between about _devilStopY -
						// 100 and _devilStopY.
						_devilHoveringStandardY = -hoveringY;
					}
					instance.devil.y = _devilStopY + hoveringY + _devilHoveringStandardY;
					instance.devil.RenderPosition();

					TrainFallowDevil();
				}
				break;

			case 5:
				instance.player.speed = 750;
                if (instance.devil.x > 1500) {
					_statusTimer = Time.time;
					_introStep = 6;
				} else {
					instance.devil.x = instance.devil.x + instance.devil.dx * Time.smoothDeltaTime;
					// Eases y one percent of the way to 900 on each call, so the devil rises
					// slowly while leaving.
					instance.devil.y = instance.devil.y + (900 - instance.devil.y) * 0.01f;
					instance.devil.RenderPosition();
					TrainFallowDevil();
				}
				break;
			case 6:
				_statusTimer = Time.time;
                // EndIntroAndStartGame sets the step back to 0, and the devil is hidden after its
                // StartHovering call.
                EndIntroAndStartGame();

				instance.devil.Hide();
				break;
			case 7:
				break;
			case 8:
				break;
		}


        // Runs after every step, capping the player's x at 450.
        if ( instance.player.x > 450) {
			instance.player.x = 450;
		}
	}

	/// <summary>
	/// Tops up object pools to the targets in _limitPreMakeNums. If the coin pool is short, this
	/// call creates only coins and leaves the other pools as they are.
	/// </summary>
	private void FieldObjectInit() {
        if (main.coinFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[0]) {
            main.coinFieldManager.CreateNewObject( _limitPreMakeNums[0] - main.coinFieldManager.GetReadyObjectsNum() );

        } else {
            // Performance level 3 keeps 100 ready effects; any other level keeps 15.
            if ( Options.staticPerformanceLevel == 3 ) {
                if (main.effectFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[1]) {
                    main.effectFieldManager.CreateNewObject( _limitPreMakeNums[1] - main.effectFieldManager.GetReadyObjectsNum() );
                }
            } else {
                if (main.effectFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                    main.effectFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.effectFieldManager.GetReadyObjectsNum() );
                }
            }


            if (main.hurdle1fFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.hurdle1fFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.hurdle1fFieldManager.GetReadyObjectsNum() );
            }
            if (main.hurdle2fFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.hurdle2fFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.hurdle2fFieldManager.GetReadyObjectsNum() );
            }
            if (main.tornadoFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.tornadoFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.tornadoFieldManager.GetReadyObjectsNum() );
            }
            if (main.fireballFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.fireballFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.fireballFieldManager.GetReadyObjectsNum() );
            }
            if (main.icevoltFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.icevoltFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.icevoltFieldManager.GetReadyObjectsNum() );
            }
            if (main.bigstoneFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.bigstoneFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.bigstoneFieldManager.GetReadyObjectsNum() );
            }
            if (main.cloudFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.cloudFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.cloudFieldManager.GetReadyObjectsNum() );
            }
            if (main.labelFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
                main.labelFieldManager.CreateNewObject( _limitPreMakeNums[2] - main.labelFieldManager.GetReadyObjectsNum() );
            }
        }
    }

    public void EndIntroAndStartGame() {
		_introStep = 0;

        // Restores normal time speed before the game starts.
        Time.timeScale = 1;

        Main instance = Main.GetInstance();
		instance.ChangeStatus( (int)Main.GameStatus.MAIN );
        instance.player.speed = 730;
        instance.player.baseX = 205f;

        instance.player.Play("run");

		CameraManager.GetInstance().EndWideEffect();

		instance.devil.StartHovering();

		instance.CheckStartItems();

		instance.petLand.Jump();

		SoundManager.GetInstance().bgm_play.PlayBGM();
		// Shows the rolling notice only when a message exists, trimming it first.
		if ( instance.rollingMessage != null ) {
			UIManager.GetInstance().noticeRolling.StartNotice( instance.rollingMessage.Trim() );
		}

        //今使ってるキャラクターを見せる
        //Show the character in use now
        if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS) {
            UIManager.GetInstance().PlayNowCharacterInGame();
        }
    }

    private void TrainFallowPlayer() {
        Main instance = Main.GetInstance();
        int animFrame = instance.player.ani.CurrentClip.frames.Length / 2;
        if (animFrame == 0) {
            animFrame = 1;
        }
        int addY = instance.player.ani.previousFrame % animFrame;
        addY = addY - 3;
        float basePosY = 0;
        float animY = -10f - addY*0.5f;

        //足を下した後なので
        //after the foot has come down
        if (instance.player.ani.previousFrame > animFrame) {
            animY = -10f + addY * 0.5f;
        }

        train.transform.localPosition = new Vector3(instance.player.transform.localPosition.x + basePosY, instance.player.transform.localPosition.y + animY, 499);

    }
    /// <summary>
    /// Used in steps 4 and 5; it only passes the work on to the devil's GrapTrain.
    /// </summary>
    private void TrainFallowDevil() {
        Main.GetInstance().devil.GrapTrain();
    }
}
