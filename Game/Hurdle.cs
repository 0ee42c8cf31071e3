/*
 * Runs one pooled field object: Init resets its state and picks its behaviour from a type string,
 * and the owning FieldHurdleManager then calls MoveAndUpdate every frame with the current run
 * distance. MoveAndUpdate derives x from the start x and the distance travelled. It runs the
 * type-specific motion for rings, the cannon, tornadoes and walking monsters, which snap to land
 * and footholds. It then resolves contact with the player into springs, dashes, accelerator
 * triggers, a kill, or the player's death. Die, Press, PressUpper and CreatePop share isDie and
 * the score fields, so Init must run before the first MoveAndUpdate.
 */
using UnityEngine;

public class Hurdle : FieldObject
{
	/// <summary>
	/// Horizontal speed that Init gives dx for the cannon type.
	/// </summary>
	public const float EVT_MOD_DOWN_X = 500f;
	
	/// <summary>
	/// Base score for touching a front ring. It is multiplied by ringMulti when added, while the
	/// floating label always shows this base value.
	/// </summary>
	private const int RING_SCORE = 200000;
	
	/// <summary>
	/// Init replaces this default with bossManager.icevoltStartposition. An icevolt starts its
	/// attack animation once x drops below it.
	/// </summary>
	private float _icevoltStartposition = 1000f;
	
	/// <summary>
	/// Position is derived as x = _startX - (nowDistance - _startDistance). For example, start x
	/// 1500, start distance 100 and current distance 400 give x 1200. Adding dx times delta time to
	/// _startDistance moves the object relative to the scrolling field.
	/// </summary>
	private float _startX;				
	private float _startDistance;		
	private bool _isEvented;
	/// <summary>
	/// Cleared on entry to MoveAndUpdate and set back to true before every return. If a call finds
	/// it still false, the previous call never reached an exit, and SetCheater is reported. It
	/// starts true so the first call passes.
	/// </summary>
	private Xbool2 isCompleteProcess = new Xbool2(true);
	/// <summary>
	/// Resting offsets above footY (foothold) and landY (ground) for walking monsters. Init always
	/// overwrites them with 230/210, or with 540/515 for big hurdles.
	/// </summary>
	private float MOVE_POSITION1 = 240f; 
	private float MOVE_POSITION2 = 220f; 
	
	/// <summary>
	/// Init resets this to 50 and InitScore replaces it. Die adds equipment and ability bonuses to
	/// it before awarding it.
	/// </summary>
	private Xint _monsterScore = (Xint)50;
	
	public bool isMoveLeft;
	public bool isMoveRight;
	public bool isTornado;
	public bool isIcevolt;
	public bool isSpring;
	public bool isSSpring;
	public bool isSDSpring;
	public bool isDashReady;
	public bool isBigJumpReady;
	/** 충돌체크 완료  */
	public bool isChecked;
	public bool isPressable;
	public bool isUpperPressable;
	public bool isDie;
	private bool isAccelerator;
	private bool isCannon;
	private bool isShoot;
	private bool isRing;
	private bool isMonster; 
	public bool isBlockstone;
	public bool isBig;		
	private bool isNotHurdle;	
	public string type2_1;
	private string type2_2;
	public new Animation[] animations;
	/** 움직이는 몬스터의 이전 Y좌표 : 충돌 판정시 상단 충돌 판정 여부에 사용 */
	private float playerLastY;
	private string monsterType;	// 금,보라,검정 등에 따른 출현확률에 반영된다
	
	private Animation curAnimation;
	private bool isAsset;
	private int index_Init;
	
	public Transform frontAccel;
	public Hurdle ringBackHurdle;
	
	private Transform tranAni;
	private Vector3 vec3;
	/// <summary>
	/// Ring score multiplier. It is rebuilt from character, pet and fossil values on each ring hit.
	/// </summary>
	private float ringMulti;
	
	/// <summary>
	/// Land-tracking state for walking monsters. lastIndex is where getCurrentIndex starts
	/// searching, and currentLandIndex/currentLandRate give the land tile under x and the offset
	/// within it.
	/// </summary>
	private int lastIndex;
	private int currentLandIndex;
	private float currentLandRate;
	private float nextLandY;
	private float landY;
	private float lastLandY;
	private float lastGap;
	private float lastLandX;
	private float footY;
	private bool onFootHold;
	
	/**
	 * 장애물을 다시 생성한다.
	 * HITBOX변경이나 별다른효과를 적용하지않고 그대로 사용한다.
	 */
	public void Init(float startX_p, float startDistance_p, string type_p, bool big = false)
	{
		// Reread on every Init, so each reused hurdle follows the boss manager's current value.
		_icevoltStartposition = main.bossManager.icevoltStartposition;
		// Random.Range with int arguments returns 0 to 100 inclusive. For an ability value of 30,
		// rolls 0 to 30 (31 of 101 outcomes) turn a plain spring into S_SPRING.
		if(type_p == "spring"
			&& PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_candyspring > 0
			&& UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_candyspring)
		{
			type_p = "S_SPRING";
		}

		// Field devices keep the animation asset of hurdle1fFieldManager.targetObject, and every
		// other type gets main.aniMonster. isAsset records which asset is assigned, so the swap
		// only happens when a pooled object changes category.
		if( type_p == "tornado" ||  
		    type_p == "spring" || 
		    type_p == "bigdash" || 
		    type_p == "bigjump" ||
		    type_p == "icevolt" || 
		    type_p == "icevolt_left" || 
		    type_p == "blockstone" ||
		    type_p == "accelerator_02" ||
		    type_p == "accelerator_04" ||
		    type_p == "accelerator_01" ||
		    type_p == "cannon" ||
		    type_p == "item_ring_front" ||
		    type_p == "item_ring_back" ||
		    type_p == "S_SPRING" ||
		    type_p == "SD_SPRING")
		{
			if( isAsset ) ani.anim = main.hurdle1fFieldManager.targetObject.ani.anim;
			isAsset = false;
		}
		else
			{
				if( !isAsset ) ani.anim = main.aniMonster;
				isAsset = true;
		}
		
		frontAccel = null;
		
		isAir.Set(false);
		
		// Default depth. A front ring overrides it to -10.
		z = 700.0f;
		transform.localEulerAngles = Vector3.zero;
		// Cached once per pooled object, since Init runs again each time the object is reused.
		if(curAnimation == null) curAnimation = GetComponentInChildren<Animation>();

		_monsterScore = (Xint)50;
	
		dx = 0.0f;
		_startX = startX_p;
		_startDistance = startDistance_p;
		isChecked = false;
		_isEvented = false;

		type = type_p;
		// type_p must have at least six characters, or Substring throws. For "spring", type2_1 is
		// "spring" and type2_2 is "g". type2_1 selects golden coin drops in CreateCoinMonster, and
		// type2_2 controls upper pressing and the RSTA1 bonus.
		type2_1 = type_p.Substring(0, 6);
		type2_2 = type_p.Substring(type_p.Length - 1, 1);
		isDie = false;
		isSpring = false;
		isSSpring = false;
		isSDSpring = false;
		isDashReady = false;
		isBigJumpReady = false;
		isTornado = false;
		isIcevolt = false;
		isNotHurdle = false;
		isMoveLeft = false;
		isMoveRight = false;
		isBlockstone = false;
		isAccelerator = false;
		isCannon = false;
		isShoot = false;
		isRing = false;
		
		isMonster = false;
		// Default hitbox. Several cases below switch to hitbox 1, 2 or 6.
		SetBodyIndex(0);
		
		if(curAnimation != null)
			curAnimation.enabled = true;
		// Plays the clip named by the type. Most cases then replay a specific clip or stop
		// playback.
		ani.Play(type);
		
		if(tranAni == null) tranAni = ani.transform;
		// Needed because bigdash and bigjump shift this transform down with -=. Without the reset,
		// a reused object would sink further on each Init.
		tranAni.localPosition = Vector3.zero;
		
		vec3 = Vector3.zero;
		switch (type)
		{
		// ========================================================= 회오리 장애물
		case "tornado":	
			
			// 시작하자마자 공격하며 움직이는 모드
			isTornado = true;	
			isPressable = false;// 눌러부술수 없다
			isUpperPressable = false;
			ani.Play("tornado0");
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			// A reused tornado may still have its particle running from SetTornadoMoving, so the
			// particle is stopped and hidden until the tornado starts moving again.
			if(particle != null)
			{/* 한번 init한것들은 파티클도 초기화시켜줌 */
				EffectManager.GetInstance().StopParticle(particle);
				particle.gameObject.SetActive(false);
			}
			
			break;
		// ========================================================= 스프링 장애물
		case "spring":	// 스프링 장애물
			
			// 준비모드로 켜져있다
			isSpring = true;
			isPressable = false;
			isUpperPressable = false;
			ani.Play("spring0_0");	// 스프링을 준비상태로 한다
			ani.StopAndResetFrame(); // 사전에 재생을 정지해서 더이상 updateframe에서 불러지지않게함
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
			
		case "S_SPRING":
		case "SD_SPRING":	// 달콤함이 추가된 스프링 장애물
			// 준비모드로 켜져있다
			isSpring = true;
			isSSpring = true;
			// S_SPRING and SD_SPRING both set isSpring, so Die ignores them, and isSSpring, so the
			// hit test gives the sweet bonus. Only SD_SPRING uses hitbox 6.
			if(type == "SD_SPRING")
			{
				isSDSpring = true;

				ani.Play("sd_spring0_0");	// 스프링을 준비상태로 한다
				SetBodyIndex(6);
			}
			else
			{
				ani.Play("s_spring0_0");	// 스프링을 준비상태로 한다	
			}
			isPressable = false;
			isUpperPressable = false;
			
			ani.StopAndResetFrame(); // 사전에 재생을 정지해서 더이상 updateframe에서 불러지지않게함
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
		// ========================================================= 기둥 + 빨간스프링보이는 장애물
		case "bigdash":	// 기둥+대쉬 장애물
			
			// 대쉬준비모드로 켜져있다
			isDashReady = true;
			isPressable = false;
			isUpperPressable = false;
			ani.Play("accelerator_on");	// 대쉬준비를 로딩한다
			
			// 애니메이션을 끕니다.
			if(curAnimation != null)
				curAnimation.enabled = false;
			
			vec3.y = 280f;
			tranAni.localPosition -= vec3;
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
		case "bigjump":	// 기둥+슈퍼대격점프 장애물
			
			isBigJumpReady = true;
			isPressable = false;
			isUpperPressable = false;
			ani.Play("hyperJump_off");	// 하이퍼점프 대기상태
			ani.StopAndResetFrame(); // 사전에 재생을 정지해서 더이상 updateframe에서 불러지지않게함
			
			vec3.y = 370f;
			tranAni.localPosition -= vec3;
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
		case "icevolt":	
			
			// 일반몬스터에서 회피할 수 없는 특수 장애물로 변경됩니다.
			isIcevolt = true;
			isPressable = false;
			isUpperPressable = false;
			ani.Play("icevolt");	//아이스볼트 공격
			ani.StopAndResetFrame(); // 사전에 재생을 정지해서 더이상 updateframe에서 불러지지않게함

			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
			
		case "icevolt_left":	
			isPressable = false;
			isUpperPressable = false;
			
			SetBodyIndex(1);
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
		// ========================================================= 알사HITBOX
		case "blockstone":	// 알사
			
			// 일반몬스터에서 회피할 수 없는 특수 장애물로 변경됩니다.
			isPressable = false;
			isUpperPressable = false;
			isBlockstone = true;
			index_Init = 0;
			// Child animations are halted for static blocks.
			while(index_Init < animations.Length) 
			{
				animations[index_Init].Stop(); 
				index_Init++;
			}
			
			SetBodyIndex(1);
			
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
		// ========================================================= 가속구간
		case "accelerator_01":
		case "accelerator_02":
		case "accelerator_04":
			
			// 가속구간
			isPressable = false;
			isUpperPressable = false;
			isAccelerator = true;
			ani.Play(type); // 가속구간 장애물 상단
			ani.StopAndResetFrame(); // 사전에 재생을 정지해서 더이상 updateframe에서 불러지지않게함
			
			index_Init = 0;
			while(index_Init < animations.Length) 
			{
				animations[index_Init].Stop(); 
				index_Init++;
			}
			
			SetBodyIndex(2);
			
			break;
		case "cannon":
			
			// 이벤트 스테이지용 - 무조건 이벤트에서 속도 500으로 고정
			dx = EVT_MOD_DOWN_X;
			
			// 대포장애물
			isPressable = false;
			isUpperPressable = false;
			isCannon = true;
			ani.StopAndResetFrame(); // 사전에 재생을 정지해서 더이상 updateframe에서 불러지지않게함
			
			ani.Play("cannon"); // 대포장애물
			
			index_Init = 0;
			while(index_Init < animations.Length) 
			{
				animations[index_Init].Stop(); 
				index_Init++;
			}
			
			SetBodyIndex(1);
			
			// Only holds until the first MoveAndUpdate, which recomputes x from _startX and the
			// distance.
			x = 2000f;
			
			break;
			
		case "item_ring_front":
		case "item_ring_back":
			if(type == "item_ring_front")
			{
				z = -10f;
			}

			isRing = true;
			ani.StopAndResetFrame(); // 사전에 재생을 정지해서 더이상 updateframe에서 불러지지않게함
			
			ani.Play(type); // 아이템_반지
			
			dx = 0;
			
			index_Init = 0;
			while(index_Init < animations.Length) 
			{
				animations[index_Init].Stop(); 
				index_Init++;
			}
			
			SetBodyIndex(1);
			
			x = 2000f;
			
			break;
		// ========================================================= 움직이는 몬스터
		case "moving_left":	//일반황금몬스터,그다크몬스터

			isMonster = true;
			isPressable = true;
			isUpperPressable = true;
			// Child animations only play at performance level 3. At lower levels they are stopped.
			if(Options.staticPerformanceLevel == 3)
			{
				int i = 0;
				while(i < animations.Length) {animations[i].Play(); i++;}
			}
			else
				{
					int i = 0;
					while(i < animations.Length) {animations[i].Stop(); i++;}
			}
			
			// Negative dx adds roughly 100 units per second of leftward drift on top of the
			// scroll. lastIndex -1 makes getCurrentIndex start from the last land tile. lastY 0
			// makes the first update adopt the current y.
			dx = -100.0f;
			lastIndex = -1;
			lastY = 0f;
			lastLandY = 0f;
			onFootHold = false;
			isMoveLeft = true;
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			// Turns the model 180 degrees about the vertical axis so a left-moving monster faces
			// its direction of travel.
			transform.localEulerAngles = Vector3.up * 180f;

			break;
			
		case "moving_right":	//일반황금몬스터,그다크몬스터
			isMonster = true;
			isPressable = true;
			isUpperPressable = true;
			if(Options.staticPerformanceLevel == 3)
			{
				int j = 0;
				while(j < animations.Length) {animations[j].Play(); j++;}
			}
			else
				{
					int j = 0;
					while(j < animations.Length) {animations[j].Stop(); j++;}
			}
			dx = 100.0f;
			lastIndex = -1;
			lastY = 0f;
			lastLandY = 0f;
			onFootHold = false;
			isMoveRight = true;
			
			// 몬스터 타입은 없음
			monsterType = string.Empty;
			
			break;
		// ========================================================= (무불스 모히톤 진드기 과냥 등)
		default:	//일반황금몬스터,그다크몬스터
			
			isPressable = true;
			isMonster = true;
			
			// Only monsters whose type ends in "2" can be broken from below. A big hurdle is
			// forced upper-pressable later.
			if(type2_2 == "2") isUpperPressable = true;
			else isUpperPressable = false;

			if(Options.staticPerformanceLevel == 3)
			{
				int i = 0;
				while(i < animations.Length) {animations[i].Play(); i++;}
			}
			else
				{
					int i = 0;
					while(i < animations.Length) {animations[i].Stop(); i++;}
			}

			// 몬스터 타입을 설정한다
			monsterType = type_p.Substring(type_p.Length - 1, 1);
			
			break;
		}
		
		tranAni.localScale = Vector3.one;
		
		isBig = big;
		// Big hurdles render at double scale and rest higher on land and footholds. They can
		// always be pressed from below.
		if(isBig)
		{
			scaleX = 2f;
			scaleY = 2f;
			RenderScale();
			
			RenderPosition();

			MOVE_POSITION1 = 540f;
			MOVE_POSITION2 = 515f;
			isUpperPressable = true;
		}
		else
		{
			scaleX = 1f;
			scaleY = 1f;
			RenderScale();

			MOVE_POSITION1 = 230f;
			MOVE_POSITION2 = 210f;
		}
	}
	/// <summary>
	/// Must be called after Init, because Init resets the score to 50.
	/// </summary>
	public void InitScore(int score_p)
	{
		_monsterScore = (Xint)score_p;
	}
	
	/// <summary>
	/// Static, so the lock is shared by every hurdle. At performance level 1 it lets only one pop
	/// effect and sound play per half second across all of them.
	/// </summary>
	private static float popEffectLockTime = 0;
	
	private float dropSpeed;
	
	/// <summary>
	/// Fires a lower shot, then an upper shot, each with its own roll from 1 to 100. newFire is
	/// shared by reference, so at most one fireball comes out. For example, a first roll of 70
	/// spawns a fireball, and a second roll of 80 still yields a coin.
	/// </summary>
	private void Shoot()
	{
		SoundManager.GetInstance().cannon.PlaySound();
		int ran = UnityEngine.Random.Range(1, 101);
		Coin newCoin = null;
		Fireball newFire = null;
	
		CreateShoot(false, ref newCoin, ref newFire, ref ran);
		ran = UnityEngine.Random.Range(1, 101);
		CreateShoot(true, ref newCoin, ref newFire, ref ran);
		
		isShoot = true;
		
		if(Options.staticPerformanceLevel == 3)
		{
			main.CreateFieldParticle(Particle3D.TYPE.CANNON, x, y, 50);	
		}
	}
	
	private void CreateShoot(bool isUp, ref Coin coin, ref Fireball fire, ref int ran)
	{
		// dropSpeed falls as the run slows: speed 1300 gives 260, and speed 1000 gives 230.
		dropSpeed = 260f - (1300f - main.GetNowSpeed()) * 0.1f;
		// A roll of 51 or higher makes a fireball while none has been made yet. Otherwise a coin
		// is made, of kind 11 on a roll of 2 or less and kind 21 otherwise.
		if(ran >= 51 && fire == null)
		{
			fire = main.fireballFieldManager.GetNewObject();
			
			if(isUp)
			{
				fire.Init(x, main.distance, false, dropSpeed, -13f, -300f, true);
			}
			else
			{
				fire.Init(x, main.distance, false, 0, 0, -300f, true);
			}
			// The projectile starts 20 below the cannon and is given speed -300 in its Init.
			fire.y = this.y - 20;
		}
		else
		{
			coin = main.coinFieldManager.GetNewObject();
			
			if(ran <= 2)
			{
				coin.Init(11, x, y, main.distance, false, Coin.FLY_DIR.NONE, true);
			}
			else
			{
				coin.Init(21, x, y, main.distance, false, Coin.FLY_DIR.NONE, true);
			}
			
			coin.x = this.x;
			coin.y = this.y - 20;
			coin.speedX = -300;
			
			if(isUp)
			{
				coin.dropY = dropSpeed;
			}
			coin.RenderPosition();
		}
	}
	
	/// <summary>
	/// Since MoveAndUpdate adds dx times delta time to a tornado's _startDistance, dx -300 pulls
	/// the tornado about 300 units per second further left than the scroll.
	/// </summary>
	public void SetTornadoMoving()
	{
		ani.Play("empty");
		EffectManager.GetInstance().StartParticle(particle);
		particle.gameObject.SetActive(true);
		dx = -300.0f;
	}
	
	// ============================================================================ Move&Check
	/**
	 * 몬스터 이동과 체크를 함꼐 처리한다
	 */
	private Effect eff_tmp_MoveAndUpdate;
	// 임시변수들 - MoveAndUpdate()
	
	private Hurdle checkHurdle;//블록유무에 따른 몬스터들 충돌여부 변경
	private int searchIndex;
	private float _tmpFloat;
	private bool isUseSoundDelay;
	
	public void MoveAndUpdate(float nowDistance_p, FieldHurdleManager fieldObjectManager)
	{
		// A false flag here means the previous call exited without reaching a Set(true).
		if(isCompleteProcess == false)
		{
			PerformanceManager.GetInstance().SetCheater();
		}
		isCompleteProcess.Set(false);
		// Rings only follow the scroll and never run the ground or general collision code.
		if(type == "item_ring_front" || type == "item_ring_back")
		{
			x = _startX - (nowDistance_p - _startDistance);
			RenderPosition();
			
			// 이전위치1 - SearchAndClean
			playerLastY = main.player.body_center_y;
			
			// Off the left edge or below zero, the ring is handed back to the manager for removal.
			if(x < -200 || y < 0)
			{
				fieldObjectManager.RemoveNowSearchingObject();
				isCompleteProcess.Set(true);
				return;
			}
			else
			{
				// The back ring only tracks its position, and the front ring does every hit test
				// for the pair.
				if(type == "item_ring_back")
				{
					isCompleteProcess.Set(true);
					return;
				}
				
				// 충돌체크
				main.player.SetBodyIndex(0);
				
				if(main.player.isBig == true)
				{
					main.player.SetBodyIndex(1);
				}
				
				SetBodyIndex(3);
				
				if(isDie == false && HitTest(main.player))
				{
					isDie = true;

					if(Options.staticPerformanceLevel == 3)
					{
						main.CreateFieldParticle(Particle3D.TYPE.RING_EFFECT, x, y - 50, z);
					}

					SoundManager.GetInstance().coin_fly.PlaySound();
					SoundManager.GetInstance().lucky.PlaySound();

					// 전설장비(유니콘 망또), 펫(X제우스), 향상형 컴패니언
					ringMulti = (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbility_ringScoreMulti;

					if(PlayerInfo.GetInstance().petData != null)
					{
						ringMulti += (int)PlayerInfo.GetInstance().petData.perk_ringMulti;
					}

					if(PlayerInfo.GetInstance().petData2 != null)
					{
						ringMulti += (int)PlayerInfo.GetInstance().petData2.perk_ringMulti;
					}
					
					// 화석룬
					ringMulti += PlayerInfo.GetInstance().fossilDataDic.GetRingScore();

					ringMulti *= 10;					// 0.1 단위 반올림 처리
					ringMulti = Mathf.RoundToInt(ringMulti);
					ringMulti *= 0.1f;
					
					// 플레이 지표 체크 - 반지 획득
					GameData.number_ring++;
					
					GameData.AddRingScore(Mathf.RoundToInt(RING_SCORE * ringMulti));
					main.CreateFieldLabel("+" + RING_SCORE,
						body_center_x,
						body_center_y,
						ringMulti > 1f ? "*"+ringMulti.ToString() : string.Empty);

					// A big player breaks both rings at once when collecting.
					if(main.player.isBig)
					{
						ani.Play("normal0_damage");
						ringBackHurdle.ani.Play("normal0_damage");
						if(particle != null && particle.isPlaying)
						{
							EffectManager.GetInstance().StopParticle(particle);
							particle.gameObject.SetActive(false);
						}
						main.CreateFieldEffect("pop", x + 20f, y + 130f,  z + 50);
					}
				}
				
				// 눌러부수기
				if( isDie == false && isChecked == false && main.player.isBig == false)	//폭신 처리 
				{
					
					// 플레이어의 발쪽 판정
					SetBodyIndex(4);
					if(HitTest(main.player))
					{
						isChecked = true;
					}
					
					// 플레이어의 머리쪽 판정 - 발로 눌러부수기가 안되었으면
					SetBodyIndex(5);
					if(HitTest(main.player))
					{
						isChecked = true;
					}
				}
				
				// 눌러부수기
				if(isChecked && isDie == false)
				{
					isDie = true;
					ani.Play("normal0_damage");
					ringBackHurdle.ani.Play("normal0_damage");
					if(particle != null && particle.isPlaying)
					{
						EffectManager.GetInstance().StopParticle(particle);
						particle.gameObject.SetActive(false);
					}
					
					// 팝핑이펙트
					main.CreateFieldEffect("pop", x + 20f, y + 130f);
				}
			}
			
			isCompleteProcess.Set(true);
			return;
		}
		
		// The cannon scrolls in until x reaches 1200, stops there and fires once. After firing it
		// moves right at 300 units per second and is removed past 1500.
		if(type == "cannon")
		{
			if(isShoot==true)
			{
				dx = 300;
				x += dx * Time.smoothDeltaTime;
				if(x>1500)
				{
					fieldObjectManager.RemoveNowSearchingObject();
				}
			}
			else
			{
				if(isShoot==false && x <= 1200)
				{
					dx = 0;
					_startDistance += dx * Time.smoothDeltaTime;
					x = 1200;
					Shoot();
				}
				else
				{
					_startDistance += dx * Time.smoothDeltaTime;
					x = _startX - (nowDistance_p - _startDistance);
				}
			}
			RenderPosition();
			
			// 이전위치1 - SearchAndClean
			playerLastY = main.player.body_center_y;
			
			isCompleteProcess.Set(true);
			return;
		}
		
		x = _startX - (nowDistance_p - _startDistance);
		// Only a tornado with nonzero dx, set by SetTornadoMoving, gets extra drift.
		if(type == "tornado" && dx != 0) _startDistance += this.dx * Time.smoothDeltaTime;
		
		//일반황금몬스터,그다크몬스터,모히톤,무블스,진드기
		if(isMoveLeft || isMoveRight)	
		{
			_startDistance += dx * Time.smoothDeltaTime;
			//알사블락 회피적용
			searchIndex = 0;
			// Scans the manager's list up to its first null entry. When a walking monster overlaps
			// a blockstone, it is placed 80 beyond the block's right edge if moving left, or its
			// left edge otherwise.
			while (searchIndex < fieldObjectManager.listFieldObjects.Count)	//알사검색
			{
				checkHurdle = fieldObjectManager.listFieldObjects[searchIndex];
				
				if (checkHurdle == null)
				{
					break;
				}				
				
				if (checkHurdle.isBlockstone && HitTest(checkHurdle))
				{
					if(type == "moving_left")
					{
						x = checkHurdle.body_right + 80f;
					}
					else
					{
						x = checkHurdle.body_left - 80f;
					}
					break;
				}
				searchIndex++;
			}
			
			getCurrentIndex();

			// 바운스체크
			if( (currentLandIndex >= 0) && (currentLandIndex <= Main.GetInstance().landsLen - 1) )
			{
				// currentLandRate runs 0 to 79 across the tile, so 39.5 is the tile centre. Right
				// of centre, landY is linearly interpolated toward the next tile's y, and left of
				// centre toward the previous one, reaching the neighbour's value one _tileWidth
				// from the centre.
				if(currentLandRate > 39.5f)
				{
					if(currentLandIndex == Main.GetInstance().landsLen - 1)
					{
						landY = main.lands[currentLandIndex].y;
						footY = main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
					}
					else
					{
						landY = (main.lands[currentLandIndex + 1].y - main.lands[currentLandIndex].y) * ( (currentLandRate - 39.5f) / Main._tileWidth ) + main.lands[currentLandIndex].y;
						// Column 0 of the foothold data flags whether the neighbouring tile has a
						// foothold. Only then is footY interpolated, and otherwise the current
						// tile's height is kept.
						if(main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex + 1][0] == 1)
						{
							footY = (main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex + 1][1] - main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1]) * ( (currentLandRate - 39.5f) / Main._tileWidth ) + main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
						}
						else
						{
							footY = main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
						}
					}
				}
				else
				{
					if(currentLandIndex == 0)
					{
						landY = main.lands[currentLandIndex].y;
						footY = main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
					}
					else
					{
						landY = (main.lands[currentLandIndex - 1].y - main.lands[currentLandIndex].y) * ( (39.5f - currentLandRate) / Main._tileWidth ) + main.lands[currentLandIndex].y;
						if(main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex - 1][0] == 1)
						{
							footY = (main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex - 1][1] - main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1]) * ( (39.5f - currentLandRate) / Main._tileWidth ) + main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
						}
						else
						{
							footY = main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
						}
					}
				}
				
				if(currentLandIndex != 0)
				{
					nextLandY = main.lands[currentLandIndex - 1].y;
				}
				
				lastGap = lastLandY - landY;
			}
			else if( currentLandIndex < 0 )
			{
				landY = main.lands[0].y;
				footY = main.curvedMapFootHoldData[(int)main.mapStartIndex + 0][0];
			}
			else
			{
				landY = main.lands[Main.GetInstance().landsLen - 1].y;
				footY = main.curvedMapFootHoldData[(int)main.mapStartIndex + 19][0];
			}
			
			lastIndex = currentLandIndex;
			lastLandY = landY;
			
			// 이전 Y가 초기화되지 않았을 경우, 현재 Y를 할당한다.
			if( currentLandIndex > Main.GetInstance().landsLen - 1 || lastY <= 0f)
			{
				lastY = y;
			}
			
			// A monster counts as on the foothold once it was at or above the foothold's resting
			// height on the previous frame.
			if( lastY >= footY + MOVE_POSITION1 )
			{
				onFootHold = true;
			}
			
			// Snaps to the foothold when y is below the target by more than 0 and less than 70.
			// For example, footY 300 with offset 230 gives a target of 530. A y of 480 (gap 50)
			// snaps to 530, while a y of 450 (gap 80) does not.
			if( onFootHold && main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][0] == 1 && (y < footY + MOVE_POSITION1) && ( (footY + MOVE_POSITION1) - y > 0 ) && ( (footY + MOVE_POSITION1) - y < 70 ) )
			{
				isAir.Set(false);
				dy = 0.0f;
				y = footY + MOVE_POSITION1;
				onFootHold = true;
			}
			else
			{
				isAir.Set(landY <= 0f || y > landY + MOVE_POSITION2);
				// Grounded only when y is under landY + MOVE_POSITION2 by less than 70. Landing
				// resets dy, snaps y and clears onFootHold.
				isAir.Set(!((y < landY + MOVE_POSITION2) && (landY + MOVE_POSITION2) - y > 0 && (landY + MOVE_POSITION2) - y < 70));
				if(isAir == false)
				{
					dy = 0.0f;
					y = landY + MOVE_POSITION2;
					onFootHold = false;
				}
				else
				{
					// An airborne monster that was at foothold height last frame and is now within
					// 70 under it lands on the foothold instead of falling through.
					if( lastY >= footY + MOVE_POSITION1 && y <= footY + MOVE_POSITION1 && footY >= 0 && (y < footY + MOVE_POSITION1) && ( (footY + MOVE_POSITION1) - y > 0 ) && ( (footY + MOVE_POSITION1) - y < 70 ) )
					{
						isAir.Set(false);
						dy = 0.0f;
						y = footY + MOVE_POSITION1;
						onFootHold = true;
					}
				}
			}
			lastY = y;
			
			RenderPosition();
		}
		
		if(x < -200 || y < 0)
		{
			fieldObjectManager.RemoveNowSearchingObject();
		}
		else
		{
			// 충돌체크 (VS Player)
			if(isChecked == false && main.player.isDied == false && isDie == false)
			{
				// --- 부스터/대쉬 활성시 - 플레이어가 지나친 장애물은 바로 처리
				if((main.itemStatusManager.isStartBooster == true || main.player.isDash == true) && x < main.player.x)
				{
					isChecked = true;
					Die();
				}
				else
				{
					// 속도가속 장애물
					if(isAccelerator && x < 1300 // 한계 구간 (충돌체크 범위)
					   && type == "accelerator_02" && (frontAccel == null || this.frontAccel.localPosition.y < -900))
					{
						type = "accelerator_04";
						ani.Play(type);
						frontAccel = null;
					}
					
					// 속도가속구간은 가속때만 충돌체크함
					if(isAccelerator && 
						main.itemStatusManager.isStartBooster == false && 
						main.player.isDash == false && 
						main.player.isLastBoosting == false)
					{
						main.player.SetBodyIndex(0);
						if(HitTest(main.player))
						{
							isChecked = true;
							
							switch(type)
							{
							case "accelerator_01":
								main.player.accel_y = y;
								main.player.ReadyAccelerate();
								break;
							case "accelerator_02":

								main.player.accel_y = y;
								main.player.ReadyAccelerate();
								
								if(main.player.isAccelerate == true)
								{
									ani.Play("accelerator_03");
									index_Init = 0;
									while(index_Init < animations.Length)
									{
										animations[index_Init].Stop();
										index_Init++;
									}
								}
								break;
							case "accelerator_04":
								main.player.EndAccelerate();
								break;
							}
						}
						
						// 전 상태 갱신 (바닥재료에서 쓰임)
						playerLastY = main.player.body_center_y;
						isCompleteProcess.Set(true);
						return;
					}
					else
					{
						// Die returns at once for blockstones, accelerators and springs, so those
						// survive an all-kill.
						if(main.isAllKilling == true)
						{
							Die();
						}

						if(main.player.isBig == true)
						{
							main.player.SetBodyIndex(1);
						}
						// The branches are tried in order and the first match wins. Dash, jump and
						// spring devices come before any death handling, so touching them never
						// kills the player.
						if(HitTest(main.player) && main.player.isLastBoosting == false)
						{
							// 충돌판정시 멈추어야하는 장애물들로, VS Player 충돌판정
							isChecked = true;
							
							// 금지구간이 켜져있는 경우
							if(isNotHurdle == true)
							{
								// 금지된 구간인 경우 처리하지 않는다
							}
							// 대쉬 충돌판정
							else if(isDashReady == true)
							{
								main.player.SetBigDashReady();
								ani.Play("accelerator_on");
								
								SoundManager.GetInstance().speedDash.PlaySound();
							}
							// 슈퍼대격점프 충돌판정
							else if(isBigJumpReady == true)
							{
								main.player.SetBigJumpReady();
								ani.Play("hyperJump_on");
								
								SoundManager.GetInstance().hyperJump.PlaySound();
							}
							// 달콤함 추가된 스프링 충돌판정
							else if(isSSpring &&
								main.player.isDash == false)
							{
								// Sweet springs start from 10000 and add accessory and pet perks.
								// For example, an accessory perk of 500 with no pets adds and
								// shows 10500.
								int bonus = 10000;
								bonus += (int)PlayerInfo.GetInstance().GetSettingAccessoryNowChar().perk_bonusSpring; // 천마의 힘줄
								
								if(PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null)
								{// 기본 펫
									bonus += (int)PlayerInfo.GetInstance().petData.perk_bonusSpring;
								}
								if(PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null)
								{// 컴패니언
									bonus += (int)PlayerInfo.GetInstance().petData2.perk_bonusSpring;
								}
								if(bonus > 0)
								{
									GameData.AddScore(bonus);
									main.CreateFieldLabel("+" + bonus, body_center_x, body_center_y);
								}
								
								if(isSDSpring)
								{
									ani.Play("sd_spring0_1");	// 기본 스프링 장애물에 핫도그 추가된 버전
									// The sweet dash spring places the player 300 lower than the
									// other springs and calls SpringDown instead of SpringJump.
									main.player.y = y - 186f - 300;
									main.player.SpringDown();
								}
								else
								{
									ani.Play("s_spring0_1");	// 기본 스프링 장애물에 핫도그 추가된 버전
									main.player.y = y - 186f;
									main.player.SpringJump();
								}
								
								SoundManager.GetInstance().spring.PlaySound();
							}
							// 스프링 충돌판정
							else if(isSpring == true &&
								main.player.isDash == false)
							{
								int bonus = 0;
								bonus += (int)PlayerInfo.GetInstance().GetSettingAccessoryNowChar().perk_bonusSpring; // 천마의 힘줄
								
								if(PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null)
								{// 기본 펫
									bonus += (int)PlayerInfo.GetInstance().petData.perk_bonusSpring;
								}
								if(PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null)
								{// 컴패니언
									bonus += (int)PlayerInfo.GetInstance().petData2.perk_bonusSpring;
								}
								if(bonus > 0)
								{
									GameData.AddScore(bonus);
									main.CreateFieldLabel("+" + bonus, body_center_x, body_center_y);
								}
								
								if("CHAR"+PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType=="CHAR6")
								{
									GameData.number_event_7_spring++;
								}
								ani.Play("spring0_1");	// 스프링이 뛰어오르는 형태로 처음이랑 같다
								main.player.y = y - 186f;
								main.player.SpringJump();
								
								SoundManager.GetInstance().spring.PlaySound();
							}	
							// 몬스터 충돌판정 - 부활스톤 적용.
							else if(!main.player.CanDie())
							{
								if(!main.player.isBig || this.type != "blockstone") // 알사블락 3랩 대응
									Die();
							}
							else if(isTornado == true && main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false	// 섀도우 대쉬 회피 가능
								&& main.player.defanceTornadoCount > 0)
							{
								main.player.defanceTornadoCount--;
								main.player.updateTornadoCount();
								Die();
							}
							else if(isTornado == true && main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false
								&& main.player.defanceHurdleCount > 0)
							{
								main.player.defanceHurdleCount--;
								main.player.updateHurdleCount();
								Die();
							}
							// 회오리바람 몬스터 충돌판정
							else if(isTornado == true && main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false && main.itemStatusManager.isShadowDashOn == false)	// 섀도우 대쉬 회피 가능
							{
								main.player.TornadoDieStart();		// 회오리바람은 피할 수 없다
							}
							else if(isIcevolt == true && main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false	// 섀도우 대쉬 회피 가능
								&& main.player.bossshieldCount > 0 && main.bossManager.IsTypePlay())
							{
								main.itemStatusManager.StopBossshield();
								Die();
							}
							else if(isIcevolt == true && main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false
								&& main.player.defanceIcevoltCount > 0)
							{
								main.player.defanceIcevoltCount--;
								main.player.updateIcevoltCount();
								Die();
							}
							else if(isIcevolt == true && main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false
								&& main.player.defanceHurdleCount > 0)
							{
								main.player.defanceHurdleCount--;
								main.player.updateHurdleCount();
								Die();
							}
							// 일반 몬스터 충돌판정
							else if(main.player.isDash == true || 
								main.player.isLastBoosting == true ||
								(isPressable == true && 
									((body_top < main.player.body_center_y) || body_top < playerLastY)
								))
							{
								if(main.player.dy <= 0f)
								{
									Press();
								}
							}
							// 옆구리 충돌판정
							else 
							{
								// Hit from below or the side. PressUpper breaks from underneath
								// when the bottom is above the player's centre and dy >= 0.
								// Otherwise dash attack, ghost or shadow dash without bomb, skill
								// breath, the monster guard (not for icevolts) and the shield item
								// are tried before death.
								if(isUpperPressable == true && isPressable == true &&
									(body_bottom > main.player.body_center_y || body_bottom > playerLastY))
								{
									if(main.player.dy >=0)
									PressUpper();
								}
								// 순간동작 금지 처리
								else if(main.player.isDashAttack == true && main.player.isBig == false
									&& isPressable == true)
								{
									Press();
								}
								else if((main.itemStatusManager.isGhostOn == true && main.itemStatusManager.isBombOn == false) || 
									(main.itemStatusManager.isShadowDashOn == true && main.itemStatusManager.isBombOn == false))
								{
								}
								else if(main.player.StartBreath()) // 스킬호흡이 적용될경우 스킬방어
								{
								}
								else if(main.player.defanceMonsterCount > 0
								   && !isIcevolt)
								{
									main.player.defanceMonsterCount--;
									main.player.updateMonsterCount();
									Die();
								}
								else if(main.itemStatusManager.isShieldOn == true)
								{
									main.itemStatusManager.StopShield();
									Press();// 몬스터 footcheck
								}
								else
								{
									// 충돌하여 죽는다
									
									if(main.player.isDied == false)
									{
										if(isPressable)
										{
											// Non-pressable hurdles reaching this point, such as
											// icevolts, are logged under a separate death reason.
											PlayerInfo.GetInstance().WriteLog("DIE_MONSTER", GameData.GetDistance());
										}
										else
										{
											PlayerInfo.GetInstance().WriteLog("DIE_ICEVOLT", GameData.GetDistance());
										}
									}
									
									GameData.number_TryPlayerDie++;
									main.player.Die();
								}
							}
						}
					}
					
					// Resets the player's hitbox, which may have been switched to 1 for a big
					// player.
					main.player.SetBodyIndex(0);
				}
				// --- /충돌체크
			}
		}
		// 충돌체크 끝
		
		if( isIcevolt == true && _isEvented == false && x < _icevoltStartposition && isDie == false)
		{
			_isEvented = true;
			ani.Play(0.3f);
			if(Options.staticPerformanceLevel == 3 )
			{
				EffectManager.GetInstance().StartParticle(particle);
				if(particle != null)
				{
					particle.gameObject.SetActive(true);
				}
			}
		}
		
		// x is passed by reference, so the magnet check can move the hurdle. A live tornado or
		// monster then gives a lollipop, coins and a pop. This path adds no score, unlike Die.
		if(main.itemStatusManager.CheckSkillMagnet(ref x))
		{
			if(isDie == false && ( isTornado == true || isMonster == true ))
			{
				if(isTornado == true)
				{
					main.CreateFieldLollipop(x, y - body_center_y);
					CreateCoinTornado();
				}
				
				if(isMonster == true)
				{
					main.CreateFieldLollipop(x, body_center_y, true);
					GameData.number_KilledMonster++;
					CreateCoinMonster(x);
				}
				
				CreatePop();
			}
		}
		// 이전위치 - 바운스체크
		playerLastY = main.player.body_center_y;
		
		isCompleteProcess.Set(true);
	}
	
	/** Hit Press (위에서 떨어짐 판정) */	
	public void Press()
	{
      	// The player's y is moved up by its centre-to-bottom distance plus 1 above the hurdle's
      	// top. A dashing player is not repositioned. The hurdle always dies.
      	if(main.player.isDash == false)
		{
			main.player.y = body_top + (main.player.body_center_y - main.player.body_bottom) + 1;
			main.player.Press();
		}
		Die();
	}
	
	/** Hit PressUpper (아래에서 올라옴 판정) */
	public void PressUpper()
	{
		if(main.player.isDash == false)
		{
			// Mirror of Press: the player is placed below the hurdle's bottom by its centre-to-top
			// distance minus 1.
			main.player.y = body_bottom + (main.player.body_center_y - main.player.body_top) - 1;
			main.player.PressUpper();
		}
		Die();
	}
	
	/// <summary>
	/// Marks the hurdle dead and stops its particle on every call. The effect and sound are skipped
	/// while the shared lock time is still in the future.
	/// </summary>
	private void CreatePop()
	{
		isDie = true;
		ani.Play("normal0_damage");
		
		if(particle != null && particle.isPlaying)
		{
			EffectManager.GetInstance().StopParticle(particle);
			particle.gameObject.SetActive(false);
		}
		
		// The pop position depends on the kind: blockstone +130, icevolt +201, big -340, others
		// -30 in y.
		if(popEffectLockTime < Time.time)
		{
			if(isBlockstone)
			{
				main.CreateFieldEffect("pop", x + 20f, y + 130f);
			}
			else if(isIcevolt)
			{
				main.CreateFieldEffect("pop", x + 20f, y + 201f);
			}
			else if(isBig)
			{
				main.CreateFieldEffect("pop", x + 20f, y - 30f - 310f);
			}
			else
			{
				main.CreateFieldEffect("pop", x + 20f, y - 30f);
			}
			
			// Below performance level 3 the press sound plays with its delay option.
			if(Options.staticPerformanceLevel < 3)
			{
				isUseSoundDelay = true;
			}
			else
			{
				isUseSoundDelay = false;
			}
			
			if(main.player.isBig==true)
			{
				SoundManager.GetInstance().pressBig.PlaySound(isUseSoundDelay, false);
			}
			else
			{
				SoundManager.GetInstance().press.PlaySound(isUseSoundDelay, false);
			}
			
			if(Options.staticPerformanceLevel == 1)
			{
				popEffectLockTime = Time.time + 0.5f;
			}
		}
	}
	
	private void CreateCoinTornado()
	{
		// Thirty winged coins, only when the playing character has the matching ability.
		if((bool)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_BigStoneTornadoDelCreateFlyCoin)
		{
			main.CreateFieldWingCoin(x, y - body_center_y, 30);
		}
	}
	
	private void CreateCoinMonster(float x_p)
	{
		// Golden monsters drop 7 winged coins, plus 7 more offset 10 to the right with the
		// matching ability. Other types use the default count.
		if(type2_1 == "golden")
		{
			main.CreateFieldWingCoin(x_p, body_center_y, 7);
			if((bool)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_goldenMosterFlyCoin)
			{
				main.CreateFieldWingCoin(x_p + 10, body_center_y, 7);// 몬스터 처치 시, 코인을 원형으로 추가 획득합니다.
			}
		}
		else
		{
			main.CreateFieldWingCoin(x_p, body_center_y);
		}
	}
	
	public void Die()
	{
		// Blockstones, accelerators and every spring type ignore Die, so they keep working after
		// all-kill, magnet and shield paths.
		if(isBlockstone == true || isAccelerator == true) // 알사, 가속구간은 Die()되지 않는다.
		{
			return;
		}
		
		if(isSpring == true) // 스프링은 Die()되지 않는다.
		{
			return;
		}
		
		CreatePop();
		
		// Clan runs show the pop only, with no coins or score.
		if(main.m_runType == Main.RUNTYPE.CLANS)
		{
			return;
		}
		
		if(isTornado == false)
		{
			CreateCoinMonster(main.player.body_right + 20);
		}
		
		if(isTornado == true)
		{
			// The tornado adds the equipped grade-A accessory's tornado score and counts only
			// toward RSTA3.
			_monsterScore = (Xint)((int)_monsterScore + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA().tornadoScore);	// 유니크장비 - 회오리 점수
			
			GameData.AddScore(_monsterScore);
			GameData.AddScoreRuneStoneBonus(_monsterScore, "RSTA3", true);
			
			_tmpFloat = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
			if(_tmpFloat > 1f)
			{
				// The extra part of the scale multiplies the score before the cast: a scale of 1.5
				// gives half the score as bonus.
				GameData.AddBonus((int)((_tmpFloat - 1f) * (int)_monsterScore));
				main.CreateFieldLabel("+" + _monsterScore,
					body_center_x,
					body_center_y,
					"*" + _tmpFloat);
				GameData.AddScoreRuneStoneBonus((int)((_tmpFloat - 1f) * (int)_monsterScore), "RSTA3", true);
			}
			else
			{
				main.CreateFieldLabel("+" + _monsterScore,
					body_center_x,
					body_center_y);
			}
			
			CreateCoinTornado();
		}
		else if(isPressable)
		{
			// For example, base 50 plus ability 10 gives 60. At a scale of 1.2 the bonus is
			// (int)(0.2 * 60) = 12. Types ending in "1" skip the RSTA1 bonus.
			_monsterScore = (Xint)((int)_monsterScore + (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbility_monsterScoreAdd);
			
			GameData.AddScore(_monsterScore);
			if(type2_2 != "1")
			{
				GameData.AddScoreRuneStoneBonus(_monsterScore, "RSTA1", true);
			}
			GameData.AddScoreRuneStoneBonus(_monsterScore, "RSTA2", true);
			GameData.AddScoreRuneStoneBonus(_monsterScore, "RSTA3", true);
			
			_tmpFloat = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
			if(_tmpFloat > 1f)
			{
				GameData.AddBonus( (int)((_tmpFloat - 1f) * (int)_monsterScore) );
				main.CreateFieldLabel("+" + _monsterScore,
					body_center_x,
					body_center_y,
					"*" + _tmpFloat);
				if(type2_2 != "1")
				{
					GameData.AddScoreRuneStoneBonus( (int)((_tmpFloat - 1f) * (int)_monsterScore) , "RSTA1", true);
				}
				GameData.AddScoreRuneStoneBonus( (int)((_tmpFloat - 1f) * (int)_monsterScore) , "RSTA2", true);
				GameData.AddScoreRuneStoneBonus( (int)((_tmpFloat - 1f) * (int)_monsterScore) , "RSTA3", true);
			}
			else
			{
				main.CreateFieldLabel("+" + _monsterScore,
					body_center_x,
					body_center_y);
			}
			
			if("CHAR"+PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType=="CHAR8")
			{
				GameData.number_event_5_monster++;
			}
			GameData.number_KilledMonster++;
			
		}
	}
	
	/** 스폰된 위치에 따른 배경의 배열로서 필요 */
	private void getCurrentIndex()
	{
		// The first call, after Init sets lastIndex to -1, searches from the last land tile.
		if(lastIndex < 0)
		{
			lastIndex = main.lands.Length - 1;
		}
		
		searchIndex = lastIndex;
		// Searches downward from lastIndex for a tile whose centre is within 39.5 of x.
		// currentLandRate = 39.5 - (land.x - x), so land x 500 and x 480 give 19.5. If no tile
		// matches, the previous index and rate are kept.
		while(searchIndex >= 0)
		{
			if( x < main.lands[searchIndex].x + 39.5f && x >= main.lands[searchIndex].x - 39.5f )
			{
				currentLandIndex = searchIndex;
				currentLandRate = 39.5f - ((main.lands[searchIndex]).x - x);
				break;
			}
			
			--searchIndex;
		}
	}
}
