using UnityEngine;

/// <summary>
/// The notice that slides in during a run when SpeedManager raises the speed, the cloud level or
/// the gold dragon: one panel for each, of which SpeedManager.ShowUI shows one, with its value
/// label.
/// </summary>
public class UISpeedInfo : MonoBehaviour
{
	public GameObject pnlSpeed;
	public GameObject pnlCloud;
	public GameObject pnlDragon;

	public UILabel lblSpeed;
	public UILabel lblCloud;
	public UILabel lblDragon;
}
