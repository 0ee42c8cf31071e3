/*
 * Keeps sound, music, performance, display, championship and icon settings in fields. Defaults are
 * set first, then the two server option maps in lormevex.GAME_DATA override them. Start registers
 * the instance, runs Init and then RefreshDatas. The setters update a field, and most also record
 * a game option or hand an int to FlushDatas, which calls NetworkManager.SendEctoption. The string
 * flags hold the TRUE/FALSE constants.
 */
using UnityEngine;



// 옵션 값을 로딩하고 저장 및 전달한다.
public class Options : MonoBehaviour
{
	/// <summary>
	/// These string values are the keys used in etcOption and PlayerPrefs. Only the BGM key is
	/// public.
	/// </summary>
	const string OPTION_SOUND_VOLUME = "SEF";
	public const string OPTION_BGM_VOLUME = "BGM";
	const string OPTION_PERFORMANCE_LEVEL = "LOW";
	const string OPTION_RESOLUTION4x3 = "RESOLUTION";
	const string OPTION_NOTJOINCHAMP = "JOINCHAMP";
	const string OPTION_ALIGN_LEFT = "ITM";
	
	const string SHOW_CLOUD = "SHOW_CLOUD";
	const string GAME_ALERT = "GAME_ALERT";
	const string RUN_CHAMPS = "RUN_CHAMPS";
	
	const string TRUE = "TRUE";
	const string FALSE = "FALSE";
	
	const string  Y = "Y";
	const string  N = "N";
	
	
	private static Options instance;
	
	/// <summary>
	/// Set together with performanceLevel so other code can read it without an instance.
	/// </summary>
	public static int staticPerformanceLevel;
	
	
	int alignleft;
	
	int sndVol;
	int bgmVol;
	int performanceLevel;
	string isPushEnable;
	public string isResolution4x3;
	public string isNotJoinChamp;
	
	public static Options GetInstance ()
	{
		return instance;
	}
	
	/// <summary>
	/// Init must run before RefreshDatas, so that a key missing from etcOption keeps its default.
	/// GetInstance returns null until Start has run.
	/// </summary>
	void Start ()
	{
		instance = this;
		
		Init ();
		
		RefreshDatas ();
	}
	
	void Init ()
	{
		sndVol = 1;
		bgmVol = 1;
		performanceLevel = 3;
        staticPerformanceLevel = 3;
		isNotJoinChamp = FALSE;
		isResolution4x3 = TRUE;
		alignleft = 1;
	}
	
	public void RefreshDatas ()
	{
		
		// Each refresh removes these local keys. Only the BGM volume is kept in PlayerPrefs,
		// written here and in SetBGMVol.
		PlayerPrefs.DeleteKey (OPTION_SOUND_VOLUME);
		PlayerPrefs.DeleteKey (OPTION_RESOLUTION4x3);
		PlayerPrefs.DeleteKey (OPTION_NOTJOINCHAMP);
		PlayerPrefs.DeleteKey (OPTION_ALIGN_LEFT);
		PlayerPrefs.DeleteKey (OPTION_PERFORMANCE_LEVEL);

		if (lormevex.GAME_DATA.etcOption.ContainsKey (OPTION_SOUND_VOLUME))
			sndVol = lormevex.GAME_DATA.etcOption [OPTION_SOUND_VOLUME];
		
		if (lormevex.GAME_DATA.etcOption.ContainsKey (OPTION_BGM_VOLUME))
			bgmVol = lormevex.GAME_DATA.etcOption [OPTION_BGM_VOLUME];

		
		PlayerPrefs.SetInt (OPTION_BGM_VOLUME, bgmVol);

		
		// When the key is present, the level becomes 3 only if the stored value is 1, and 1
		// otherwise. SetPerformanceLevel stores 1 for level 3 and 0 for any other level, so level
		// 2 is read back as 1.
		if (lormevex.GAME_DATA.etcOption.ContainsKey (OPTION_PERFORMANCE_LEVEL)) {
			performanceLevel = staticPerformanceLevel = 1;
			if (lormevex.GAME_DATA.etcOption [OPTION_PERFORMANCE_LEVEL] == 1)
				performanceLevel = staticPerformanceLevel = 3;
		}
		
		// Any nonzero stored value means TRUE.
		if (lormevex.GAME_DATA.etcOption.ContainsKey (OPTION_RESOLUTION4x3))
			isResolution4x3 = lormevex.GAME_DATA.etcOption [OPTION_RESOLUTION4x3] == 0 ? FALSE : TRUE;
		
		if (lormevex.GAME_DATA.etcOption.ContainsKey (OPTION_NOTJOINCHAMP))
			isNotJoinChamp = lormevex.GAME_DATA.etcOption [OPTION_NOTJOINCHAMP] == 0 ? FALSE : TRUE;
		
		if (lormevex.GAME_DATA.etcOption.ContainsKey (OPTION_ALIGN_LEFT))
			alignleft = lormevex.GAME_DATA.etcOption [OPTION_ALIGN_LEFT];
		
		//이하 게임 옵션
		if (lormevex.GAME_DATA.gameOptions != null) {
			if (lormevex.GAME_DATA.gameOptions.ContainsKey (SHOW_CLOUD)) {
				if (lormevex.GAME_DATA.gameOptions [SHOW_CLOUD] == Y)
					SetResolution4x3 (false, false);
			}
			if (lormevex.GAME_DATA.gameOptions.ContainsKey (GAME_ALERT)) {
				if (lormevex.GAME_DATA.gameOptions [GAME_ALERT] == Y)
					SetPushEnable (true, false);
			}
			if (lormevex.GAME_DATA.gameOptions.ContainsKey (RUN_CHAMPS)) {
				if (lormevex.GAME_DATA.gameOptions [RUN_CHAMPS] == Y)
					SetNotJoinChamp (false, false);
			}
		}
	}
	
	public void FlushDatas (string optionID, int value)
	{
		NetworkManager.GetInstance ().SendEctoption (optionID, value);
	}
	
	public void SetSoundVol (int vol_p)
	{
		sndVol = vol_p;
		FlushDatas (OPTION_SOUND_VOLUME, sndVol);
	}
	
	/// <summary>
	/// Turning the volume from 0 to a positive value replays lastBGM after the new volume is
	/// stored. Turning a positive volume to 0 stops lastBGM before the volume is saved.
	/// </summary>
	public void SetBGMVol (int vol_p)
	{
		bool switchOn = false;
		if (bgmVol == 0 && vol_p > 0) {
			switchOn = true;
		} else if (bgmVol > 0 && vol_p == 0 && SoundObject.lastBGM != null) {
			SoundObject.lastBGM.Stop ();
		}
		
		bgmVol = vol_p;
		PlayerPrefs.SetInt (OPTION_BGM_VOLUME, bgmVol);
		FlushDatas (OPTION_BGM_VOLUME, bgmVol);
		if (switchOn && SoundObject.lastBGM != null) {
			SoundObject.lastBGM.PlayBGM ();
		}
	}
	
	public float GetSoundVol ()
	{
		return sndVol;
	}
	
	public float GetBGMVol ()
	{
		return bgmVol;
	}
	
	/// <summary>
	/// A positive volume goes to 0, and 0 goes to 1 rather than back to the earlier level. The
	/// method returns whether sound is now on.
	/// </summary>
	public bool SetFlipMuteSound ()
	{
		if (sndVol > 0) {
			SetSoundVol (0);
			return false;
		} else {
			SetSoundVol (1);
			return true;	
		}
	}
	
	public bool SetFlipMuteBGM ()
	{
		if (bgmVol > 0) {
			SetBGMVol (0);
			return false;
		} else {
			SetBGMVol (1);
			return true;	
		}
	}
	
	public int GetPerformanceLevel ()
	{
		return performanceLevel;
	}
	
	public void SetPerformanceLevel (int level_p)
	{
		performanceLevel = level_p;
		staticPerformanceLevel = level_p;
        FlushDatas(OPTION_PERFORMANCE_LEVEL, level_p == 3 ? 1 : 0);
	}
	
	public bool GetPushEnable ()
	{
		if (isPushEnable == TRUE)
			return true;
		return false;
	}
	
	/// <summary>
	/// Only records GAME_ALERT and does not call FlushDatas.
	/// </summary>
	public void SetPushEnable (bool pushEnable_p, bool sendNet = true)
	{
		if (pushEnable_p) {
			isPushEnable = TRUE;
			lormevex.GAME_DATA.SetGameOptions (GAME_ALERT, Y);
			
		} else {
			isPushEnable = FALSE;
			lormevex.GAME_DATA.SetGameOptions (GAME_ALERT, N);
		}
	}
	
	public bool GetResolutoin4x3 ()
	{
		if (isResolution4x3 == TRUE)
			return true;
		return false;
	}
	
	/// <summary>
	/// The mapping is inverted: true stores SHOW_CLOUD "N" and false stores "Y". The value sent is
	/// 1 or 0.
	/// </summary>
	public void SetResolution4x3 (bool isResolution4x3_p, bool sendNet = true)
	{
		if (isResolution4x3_p) {
			isResolution4x3 = TRUE;
			lormevex.GAME_DATA.SetGameOptions (SHOW_CLOUD, N);
		} else {
			isResolution4x3 = FALSE;
			lormevex.GAME_DATA.SetGameOptions (SHOW_CLOUD, Y);
		}
		
		if (sendNet) {
			FlushDatas (OPTION_RESOLUTION4x3, isResolution4x3_p ? 1 : 0);
		}
	}
	
	public bool GetNotJoinChamp ()
	{
		if (isNotJoinChamp == TRUE)
			return true;
		return false;
	}
	
	/// <summary>
	/// This is also inverted: not joining stores RUN_CHAMPS "N".
	/// </summary>
	public void SetNotJoinChamp (bool isNotJoinChamp_p, bool sendNet = true)
	{
		if (isNotJoinChamp_p) {
			isNotJoinChamp = TRUE;
			lormevex.GAME_DATA.SetGameOptions (RUN_CHAMPS, N);
		} else {
			isNotJoinChamp = FALSE;
			lormevex.GAME_DATA.SetGameOptions (RUN_CHAMPS, Y);
		}
		if (sendNet) {
			FlushDatas (OPTION_NOTJOINCHAMP, isNotJoinChamp_p ? 1 : 0);
		}
	}
	
	public bool GetIcon ()
	{
		if (alignleft == 1)
			return true;
		return false;
	}
	
	/// <summary>
	/// Stores 1 or 0. GetIcon is true only for exactly 1, so a server value of 2 read in
	/// RefreshDatas counts as false.
	/// </summary>
	public void SetIcon (bool isLeft)
	{
		if (isLeft)
			alignleft = 1;
		else
			alignleft = 0;
		FlushDatas (OPTION_ALIGN_LEFT, alignleft);
	}
}
