using UnityEngine;

/// <summary>
/// The options popup of the menu: each check shows one setting that Options holds (sound, music,
/// effects, push messages, clouds, item buttons on the left) and a tap on it changes that setting
/// through Options, which sends it to the server.
/// </summary>
public class UIPopupEtc : UIPopupBase
{
	public WrunnerUICheckbox chkSound;
	public WrunnerUICheckbox chkBGM;
	/// <summary>Checked for the full effects (performance level 3), unchecked for the light ones (1).</summary>
	public WrunnerUICheckbox chkEffect;
	public WrunnerUICheckbox chkPush;
	/// <summary>Checked while clouds are shown, which Options keeps as "not 4:3".</summary>
	public WrunnerUICheckbox chkCloud;
	public WrunnerUICheckbox chkIconLeft;

	public UILabel lblVersion;

	public const int PERFORMANCE_HIGH = 3;
	public const int PERFORMANCE_LOW = 1;

	protected override void Awake()
	{
		base.Awake();
		SetClick(chkSound, OnClickSound);
		SetClick(chkBGM, OnClickBGM);
		SetClick(chkEffect, OnClickEffect);
		SetClick(chkPush, OnClickPush);
		SetClick(chkCloud, OnClickCloud);
		SetClick(chkIconLeft, OnClickIconLeft);
	}

	private static void SetClick(WrunnerUICheckbox checkbox, UIEventListener.VoidDelegate method)
	{
		if (checkbox != null)
		{
			UIEventListener.Get(checkbox.gameObject).onClick = method;
		}
	}

	public override void Open()
	{
		base.Open();
		gameObject.SetActive(true);
		Refresh();
	}

	/// <summary>
	/// Shows every setting as Options holds it now.
	/// </summary>
	public void Refresh()
	{
		Options options = Options.GetInstance();
		if (options == null)
		{
			return;
		}
		SetCheck(chkSound, options.GetSoundVol() > 0);
		SetCheck(chkBGM, options.GetBGMVol() > 0);
		SetCheck(chkEffect, options.GetPerformanceLevel() == PERFORMANCE_HIGH);
		SetCheck(chkPush, options.GetPushEnable());
		SetCheck(chkCloud, !options.GetResolutoin4x3());
		SetCheck(chkIconLeft, options.GetIcon());
		if (lblVersion != null)
		{
			lblVersion.text = "Ver " + Application.version;
		}
	}

	private static void SetCheck(WrunnerUICheckbox checkbox, bool value)
	{
		if (checkbox != null)
		{
			checkbox.isChecked = value;
		}
	}

	private void OnClickSound(GameObject go)
	{
		if (Options.GetInstance() == null)
		{
			return;
		}
		SetCheck(chkSound, Options.GetInstance().SetFlipMuteSound());
	}

	private void OnClickBGM(GameObject go)
	{
		if (Options.GetInstance() == null)
		{
			return;
		}
		SetCheck(chkBGM, Options.GetInstance().SetFlipMuteBGM());
	}

	private void OnClickEffect(GameObject go)
	{
		Options options = Options.GetInstance();
		if (options == null)
		{
			return;
		}
		options.SetPerformanceLevel(options.GetPerformanceLevel() == PERFORMANCE_HIGH ? PERFORMANCE_LOW : PERFORMANCE_HIGH);
		SetCheck(chkEffect, options.GetPerformanceLevel() == PERFORMANCE_HIGH);
	}

	private void OnClickPush(GameObject go)
	{
		Options options = Options.GetInstance();
		if (options == null)
		{
			return;
		}
		options.SetPushEnable(!options.GetPushEnable());
		SetCheck(chkPush, options.GetPushEnable());
		NetworkManager.GetInstance().SendPushSet(options.GetPushEnable());
	}

	private void OnClickCloud(GameObject go)
	{
		Options options = Options.GetInstance();
		if (options == null)
		{
			return;
		}
		options.SetResolution4x3(!options.GetResolutoin4x3());
		SetCheck(chkCloud, !options.GetResolutoin4x3());
	}

	private void OnClickIconLeft(GameObject go)
	{
		Options options = Options.GetInstance();
		if (options == null)
		{
			return;
		}
		options.SetIcon(!options.GetIcon());
		SetCheck(chkIconLeft, options.GetIcon());
	}
}
