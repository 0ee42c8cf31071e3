/*
 * Drives the run's speed level and its staged rewards by distance travelled. SetBossSpeed picks a
 * starting speed level from the boss manager's level, and at level 5 it arms a distance schedule.
 * UpdateSpeed is called repeatedly; it walks that schedule, mixing speed raises with cloud and
 * gold-dragon upgrades, and animates a pop-up panel. UpSpeed, UpCloud and UpGoldDragon each fill
 * one panel label, and ShowUI starts the panel's slide. GetSpeed turns the stored multiplier into
 * the value used for the time scale.
 */
using UnityEngine;

public class SpeedManager : MonoBehaviour
{
    public UISpeedInfo  uiInfo;

    /// <summary>
    /// Distances between schedule steps. UpdateSpeed switches gap_dis between these as the step
    /// count rises.
    /// </summary>
    private const float GAP_DISTANCE = 100000f;
    private const float GAP_DISTANCE2 = 500000f;
    private const float GAP_DISTANCE3 = 300000f;
    private const float GAP_DISTANCE4 = 200000f;

    private float               gap_dis;
    private float               speed = 1;
	/// <summary>
	/// Speed multiplier for each level. UpSpeed indexes this array directly, so any level passed to
	/// it must be below its length.
	/// </summary>
	private Xfloat[]			arySpeed = new Xfloat[]{	(Xfloat)1f, (Xfloat)1.05f, (Xfloat)1.1f, (Xfloat)1.15f, (Xfloat)1.2f, (Xfloat)1.25f, (Xfloat)1.3f, (Xfloat)1.35f, (Xfloat)1.4f, (Xfloat)1.45f,
                                                            (Xfloat)1.5f, (Xfloat)1.55f, (Xfloat)1.6f, (Xfloat)1.65f, (Xfloat)1.7f, (Xfloat)1.75f, (Xfloat)1.8f, (Xfloat)1.85f, (Xfloat)1.9f, (Xfloat)1.95f,
                                                            (Xfloat)2f, (Xfloat)2.05f, (Xfloat)2.1f, (Xfloat)2.15f, (Xfloat)2.2f, (Xfloat)2.25f, (Xfloat)2.3f, (Xfloat)2.35f, (Xfloat)2.4f,
                                                            (Xfloat)2.55f, (Xfloat)2.6f, (Xfloat)2.65f, (Xfloat)2.7f, (Xfloat)2.75f, (Xfloat)2.8f, (Xfloat)2.85f, (Xfloat)2.9f, (Xfloat)2.95f, (Xfloat)3f};

    public int MAX_SPEEDLV;

    [HideInInspector]
    public int speedLv;

    [HideInInspector]
    public int cloudLV;

    [HideInInspector]
    public float cloud_dis;
    
    public const float MAX_CLOUD = 4f;

	/// <summary>
	/// Resets the level state and hides the panel. tranInfo is cached here, so Init must run before
	/// any ShowUI or UpdateUI call.
	/// </summary>
	public void Init()
	{
		gap_dis = GAP_DISTANCE;

		speed = 1;
		speedLv = 0;
		cloudLV = 0;
		degreeDistance = (Xfloat)0;
		speedCount = (Xint)0;
		cloud_dis = 0;
        tranInfo = uiInfo.transform;
        uiInfo.gameObject.SetActive(false);
        MAX_SPEEDLV = arySpeed.Length;
    }

	/// <summary>
	/// Boss levels 0 and 1 reset the multiplier to 1 without showing the panel. Only level 5 sets
	/// degreeDistance, which arms the distance schedule in UpdateSpeed.
	/// </summary>
	public void SetBossSpeed()
	{
		switch(Main.GetInstance().bossManager.lv)
		{
			case 0:
			case 1:
				UpSpeed(0, false);

				break;
			case 2:
				UpSpeed(1);

                break;
			case 3:
				UpSpeed(2);

				break;
			case 4:
				UpSpeed(3);

				break;
			case 5:
				UpSpeed(4);

                degreeDistance = Main.GetInstance().distance;
                break;
		}		
	}
	
	/// <summary>
	/// During a field boss the multiplier is held at 1. Shadow dash adds 0.15, so level 5 gives
	/// 1.25 + 0.15 = 1.4.
	/// </summary>
	public float GetSpeed()
	{
		if(Main.GetInstance().bossManager.GetCurrentType() != FieldBossManager.TYPE.NONE)
		{
			return 1f;
		}
		
		if(Main.GetInstance().itemStatusManager.isShadowDashOn == true)
		{
			return speed + 0.15f;
		}
		
		return speed;
	}
	
	Xfloat degreeDistance = (Xfloat)0;

	Xint speedCount;

	public void UpdateSpeed()
	{
        UpdateUI();

        // A value of zero means the schedule is not armed yet or has already finished at step 11.
        if (degreeDistance == 0)
        {
            return;
        }

		// A step fires once the run passes the last step's distance plus the current gap.
		// degreeDistance moves forward by the gap rather than to the current distance, which keeps
		// the steps on fixed spacing. For example, if the schedule is armed at 20000, step 1 fires
		// past 120000 and step 2 fires past 220000.
		if (Main.GetInstance().distance > (float)degreeDistance + gap_dis)
        {  
			degreeDistance = (Xfloat)((float)degreeDistance + gap_dis);
			
			speedCount++;
			switch((int)speedCount)
			{
				case 1: UpCloud(1); break;
	            case 2: UpSpeed(5); break;
				case 3:	UpGoldDragon(1); break;
				case 4:	UpCloud(2);	break;
				case 5:
					UpGoldDragon(2);
                    
					// From here the gap before step 6 is 500000. Steps 6, 7 and 8 then set the gap
					// to 300000, 200000 and finally back to 100000.
					gap_dis = GAP_DISTANCE2; break;

				case 6: 
					UpSpeed(6);

					gap_dis = GAP_DISTANCE3; break;

				case 7:
					UpGoldDragon(3);

					gap_dis = GAP_DISTANCE4; break;

				case 8:
					UpSpeed(7);

					gap_dis = GAP_DISTANCE; break;

	            case 9: UpSpeed(8); break;
	            case 10: UpSpeed(9); break;
	            // This is the last step: clearing degreeDistance stops any further steps.
	            case 11: UpSpeed(10); degreeDistance = (Xfloat)0f; break;
			}

        }
    }

    public void UpSpeed(int value, bool isShowUI = true)
    {
        speed = (float)arySpeed[value];
        speedLv = value;

        // A time scale of zero means the game is paused, and during fever the time scale is left
        // alone. In both cases the new multiplier is stored but not applied here.
        if (Time.timeScale != 0 && Main.GetInstance().itemStatusManager.isFever == false)
        {
            Time.timeScale = GetSpeed();
        }

        // Shows the bonus over base speed. For example, 1.25 gives 125 - 100, shown as +25%.
        uiInfo.lblSpeed.text = "+" + (Mathf.RoundToInt(speed * 100) - 100) + "%";

        if(isShowUI)
        {
        	ShowUI(2);	
		}
    }

    void UpCloud(int value)
    {
        cloudLV = value;
        // Level 1 gives 92.5 and level 2 gives 20.
        cloud_dis = -72.5f * cloudLV + 165f;
        uiInfo.lblCloud.text = value + ")";
        ShowUI(0);
    }

    void UpGoldDragon(int value)
    {
        Main.GetInstance().goldDragon.Upgrade(value);
        uiInfo.lblDragon.text = value + ")";
        ShowUI(1);
    }

    /// <summary>
    /// Shows only the panel chosen by viewType (0 is cloud, 1 is dragon, 2 is speed). It places the
    /// panel at x 1500 and schedules its exit 4 seconds later.
    /// </summary>
    void ShowUI( int viewType )
    {
        uiInfo.gameObject.SetActive(true); 
        uiInfo.pnlCloud.SetActive(viewType == 0);
        uiInfo.pnlDragon.SetActive(viewType == 1);
        uiInfo.pnlSpeed.SetActive(viewType == 2);
        vec3 = tranInfo.localPosition;
        vec3.x = 1500;
        vec3.y = 0;
        tranInfo.localPosition = vec3;
        moveSpeed = -100f;
        timeHide = Time.time + 4f;
    }

    Vector3 vec3;
    float timeHide;
    float moveSpeed;
    Transform tranInfo;

    /// <summary>
    /// Slides the panel each frame, with movement scaled to 60 frames per second. It moves in from
    /// the right, slowing as moveSpeed rises by 2.65, and is clamped at x 0. In its last second it
    /// speeds left by 5 per call and hides once it is past -1000.
    /// </summary>
    void UpdateUI()
    {
        if (!uiInfo.gameObject.activeSelf)
            return;

        vec3.y = 0;

        if (timeHide - Time.time < 1f)
        {
            moveSpeed -= 5;
            vec3.x = tranInfo.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60f;
            tranInfo.localPosition = vec3;
            if (vec3.x < -1000f)
            {
                uiInfo.gameObject.SetActive(false);
            }
        }
        else if (tranInfo.localPosition.x != 0)
        {
            moveSpeed += 2.65f;
            vec3.x = tranInfo.localPosition.x + moveSpeed * Time.smoothDeltaTime * 60f;
            tranInfo.localPosition = vec3;
            if (tranInfo.localPosition.x < 0)
            {
                vec3.x = 0;
                tranInfo.localPosition = vec3;
            }
        }
    }
}
