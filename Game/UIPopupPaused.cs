/*
 * Pauses play by saving the current Time.timeScale and setting it to zero, then either restores
 * the saved scale on resume or sets it to 1 and ends the run toward the ranking or shop screen.
 * Guests get only the resume button.
 */
using UnityEngine;

public class UIPopupPaused : MonoBehaviour
{
    public UISprite cover;
    public UIButton btnResume;
    public UIButton btnGoMenu;
    public UIButton btnRestart;

    private float TimeSclae;

    /// <summary>
    /// Replaces the scale restored on resume; Open overwrites it, so it matters only when called
    /// after Open.
    /// </summary>
    public void SetTimeScale(float value)
    {
        TimeSclae = value;
    }

    public void Open()
    {
        TimeSclae = Time.timeScale;
        Time.timeScale = 0;

        gameObject.SetActive(true);

        // Removing each handler before adding it keeps repeated Open calls from stacking duplicate
        // handlers.
        UIEventListener.Get(btnResume.gameObject).onClick -= OnSelectResume;
        UIEventListener.Get(btnResume.gameObject).onClick += OnSelectResume;

        UIEventListener.Get(btnGoMenu.gameObject).onClick -= OnSelectGoMenu;
        UIEventListener.Get(btnGoMenu.gameObject).onClick += OnSelectGoMenu;

        UIEventListener.Get(btnRestart.gameObject).onClick -= OnSelectRestart;
        UIEventListener.Get(btnRestart.gameObject).onClick += OnSelectRestart;

        if (NetworkManager.isGuest)
        {
            btnGoMenu.isEnabled = false;
            btnRestart.isEnabled = false;
        }
        else
        {
            btnGoMenu.isEnabled = true;
            btnRestart.isEnabled = true;
        }

        PerformanceManager.GetInstance().CheckRoot();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnSelectResume(GameObject go)
    {
        // In CLANS mode, while the boss state is other than START, PLAY or SHOWBOSS, resume skips
        // restarting the background music.
        if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && (
            Main.GetInstance().bossManager.GetCurrentType() != FieldBossManager.TYPE.START &&
            Main.GetInstance().bossManager.GetCurrentType() != FieldBossManager.TYPE.PLAY &&
            Main.GetInstance().bossManager.GetCurrentType() != FieldBossManager.TYPE.SHOWBOSS))
        {
            OnPlayResume();
            return;
        }

        Main.GetInstance().PlayBGMResume();

        OnPlayResume();
    }

    public void OnPlayResume()
    {
        PerformanceManager.GetInstance().CheckRoot();

        Time.timeScale = TimeSclae;
        Close();
    }

    private void OnSelectGoMenu(GameObject go)
    {
        // Takes this run's temporary big-star count back out of the total before the run is ended.
        PlayerInfo.GetInstance().numTotalBigStarEvent -=
            PlayerInfo.GetInstance().numTotalBigStarEventTemp;

        // The scale must return to 1 because Open left it at zero.
        Time.timeScale = 1;
        Main.GetInstance().isRunLock = true;

        if (PlayerInfo.GetInstance().IsPlayVehicleExperience())
        {
            UIManager.GetInstance().rankingTitle.showType = RankingManager.TYPE.NORMAL;
            Main.GetInstance().SetEndGame("ranking");
        }
        else
        {
            Main.GetInstance().SetEndGame("shop");
        }

        Close();
    }

    private void OnSelectRestart(GameObject go)
    {
        PlayerInfo.GetInstance().numTotalBigStarEvent -=
            PlayerInfo.GetInstance().numTotalBigStarEventTemp;

        Time.timeScale = 1;
        Main.GetInstance().isRunLock = true;

        if (PlayerInfo.GetInstance().IsPlayVehicleExperience())
        {
            UIManager.GetInstance().rankingTitle.showType = RankingManager.TYPE.NORMAL;
        }

        // Unlike the menu button, restart always goes to the ranking screen.
        Main.GetInstance().SetEndGame("ranking");

        Close();
    }
}
