// The run's camera control: where the game camera looks (centerX/centerY), its earthquakes, the
// slow motion of a fall, the wide view of the intro, the screen's aspect, and the masks above and
// below the field that the boss entrance slides.
using UnityEngine;

/// <summary>
/// Scene singleton; GetInstance is null before Awake. centerX/centerY are the field point at the
/// centre of the view, negated (-595, -320 shows the field around x 595, y 320); UpdateCamera, once
/// a frame of the run, moves cameraForGame there and adds the earthquake.
/// </summary>
public class CameraManager : MonoBehaviour
{
	/// <summary>
	/// The zoom of the intro's wide view (the zoom the boss entrance uses too).
	/// </summary>
	private const float WIDE_SCALE = 0.5f;
	/// <summary>
	/// The time scale of the slow motion when the player falls.
	/// </summary>
	private const float TIME_DELAY_SCALE = 0.3f;
	private const float EARTHQUAKE_TIME = 0.5f;
	private const float EARTHQUAKE_POWER = 10f;
	private const string EARTHQUAKE_BOTH = "HV";

	private static CameraManager instance;

	public GameObject mask0;
	public GameObject mask1;
	public c_tk2dGameCamera cameraForGame;

	public float centerX = -595f;
	public float centerY = -320f;

	private float _earthquakeStartTime;
	private float _earthquakeEndTime;
	private float _earthquakePower;
	private string _earthquakeDirection = EARTHQUAKE_BOTH;

	private bool _isTimeDelay;
	private float _timeScaleBeforeDelay = 1f;

	private bool _isWide;
	private float _scaleBeforeWide;

	public static CameraManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	#region earthquake
	public void StartEarthquake()
	{
		StartEarthquake(EARTHQUAKE_TIME, EARTHQUAKE_POWER, EARTHQUAKE_BOTH);
	}

	/// <summary>
	/// Shakes the view for sec_p seconds by up to power_p units, dying down to nothing at the end.
	/// direction_p names the axes: "H" across, "V" up and down, both letters both ways.
	/// </summary>
	public void StartEarthquake(float sec_p, float power_p, string direction_p)
	{
		_earthquakeStartTime = Time.time;
		_earthquakeEndTime = Time.time + sec_p;
		_earthquakePower = power_p;
		_earthquakeDirection = string.IsNullOrEmpty(direction_p) ? EARTHQUAKE_BOTH : direction_p;
	}

	private Vector2 GetEarthquakeOffset()
	{
		Vector2 offset = Vector2.zero;
		if (Time.time >= _earthquakeEndTime)
		{
			return offset;
		}
		float length = _earthquakeEndTime - _earthquakeStartTime;
		float power = length > 0f ? _earthquakePower * (_earthquakeEndTime - Time.time) / length : 0f;
		if (_earthquakeDirection.Contains("H"))
		{
			offset.x = Random.Range(-power, power);
		}
		if (_earthquakeDirection.Contains("V"))
		{
			offset.y = Random.Range(-power, power);
		}
		return offset;
	}
	#endregion

	public void UpdateCamera()
	{
		if (cameraForGame == null)
		{
			return;
		}
		Vector2 shake = GetEarthquakeOffset();
		Transform tran = cameraForGame.transform;
		tran.localPosition = new Vector3(-centerX + shake.x, -centerY + shake.y, tran.localPosition.z);
	}

	#region time delay
	/// <summary>
	/// Slow motion while a fall plays out; ReleaseTimeDelay puts back the time scale it found.
	/// </summary>
	public void StartTimeDelay()
	{
		if (_isTimeDelay == false)
		{
			_timeScaleBeforeDelay = Time.timeScale;
			_isTimeDelay = true;
		}
		Time.timeScale = TIME_DELAY_SCALE;
	}

	public void ReleaseTimeDelay()
	{
		if (_isTimeDelay == false)
		{
			return;
		}
		_isTimeDelay = false;
		Time.timeScale = _timeScaleBeforeDelay;
	}
	#endregion

	#region wide effect
	public void StartWideEffect()
	{
		if (cameraForGame == null)
		{
			return;
		}
		if (_isWide == false)
		{
			_scaleBeforeWide = cameraForGame.scale;
			_isWide = true;
		}
		cameraForGame.scale = WIDE_SCALE;
	}

	public void EndWideEffect()
	{
		if (cameraForGame == null || _isWide == false)
		{
			return;
		}
		_isWide = false;
		cameraForGame.scale = _scaleBeforeWide;
	}
	#endregion

	#region resolution
	/// <summary>
	/// The game camera uses the whole screen (the menus, and runs in 16:9).
	/// </summary>
	public void SetResolution16x9()
	{
		SetViewRect(new Rect(0f, 0f, 1f, 1f));
	}

	/// <summary>
	/// A run uses the aspect the options choose: 4:3 shows the field in a 4:3 middle part of the
	/// screen, otherwise the whole screen.
	/// </summary>
	public void SetResolutionAuto()
	{
		if (Options.GetInstance() == null || Options.GetInstance().GetResolutoin4x3() == false)
		{
			SetResolution16x9();
			return;
		}
		float screenAspect = (float)Screen.width / Screen.height;
		float width = Mathf.Min(1f, (4f / 3f) / screenAspect);
		SetViewRect(new Rect((1f - width) * 0.5f, 0f, width, 1f));
	}

	private void SetViewRect(Rect rect_p)
	{
		if (cameraForGame == null)
		{
			return;
		}
		Camera cam = cameraForGame.GetComponent<Camera>();
		if (cam != null)
		{
			cam.rect = rect_p;
		}
	}
	#endregion
}
