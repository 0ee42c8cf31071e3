/*
 * Downloads the game's remote resources at startup, records their versions, and then serves sprite
 * animations and asset bundles on request. Update runs a state machine keyed on loadStep and
 * starts the coroutines in order. LoadVersion parses a versions file into resVersions and fills
 * the static code-to-URL table. LoadMap and LoadTip fetch two bundles, and step ENDSTEP hands
 * control to the main scene. Each coroutine advances loadStep itself on success, so Update only
 * starts work and never blocks. Later, the SetLoad* and Get*Sprite methods build URLs from
 * resourceURL and resVersions, so LoadVersion must have finished first.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ResourceManager : MonoBehaviour
{
    /// <summary>
    /// Suffix appended both to each bundle folder name and to each bundle file name in every URL
    /// this class builds.
    /// </summary>
    private const string UNITY_VERSION = "_4_5_3_tk1.91";
    /// <summary>
    /// Number of version entries the PET line of the versions file must supply:
    /// 26+15+10+10+14+8+14+16+10+9+9 = 141. A shorter list is padded from its first value.
    /// </summary>
    private const int NUM_TOTAL_PETS = NUM_TOTAL_PETS_N + NUM_TOTAL_PETS_R + NUM_TOTAL_PETS_S + NUM_TOTAL_PETS_X + NUM_TOTAL_PETS_L + NUM_TOTAL_PETS_P + NUM_TOTAL_PETS_M + NUM_TOTAL_PETS_U + NUM_TOTAL_BOSS + NUM_TOTAL_MINIBOSS + NUM_TOTAL_ANCIENT;
    private const int NUM_TOTAL_PETS_N = 26;
    private const int NUM_TOTAL_PETS_R = 15;
    private const int NUM_TOTAL_PETS_S = 10;
    private const int NUM_TOTAL_PETS_X = 10;
    private const int NUM_TOTAL_PETS_L = 14;
    private const int NUM_TOTAL_PETS_P = 8;
    private const int NUM_TOTAL_PETS_M = 14;
    private const int NUM_TOTAL_PETS_U = 16;
    private const int NUM_TOTAL_BOSS = 10;
    private const int NUM_TOTAL_MINIBOSS = 9;
    private const int NUM_TOTAL_ANCIENT = 9;

    private const int LIMITE_CHECK_FRAME = 2;

    public const string resourceProfile = "http://cdn.example/res/champ_profiles/";
    public const string resourcePolicy = "http://cdn.example/res/";

    /// <summary>
    /// Static table keyed by resource code and shared with other classes. The LoadChar, LoadVehicle
    /// and LoadPet loops treat a key already present here as loaded, and RemoveUnusedResouces
    /// unloads and removes entries from it.
    /// </summary>
    public static Dictionary<string, WWW> charAssetDic = new Dictionary<string, WWW>();
    /// <summary>
    /// Per-code float that RemoveUnusedResouces compares with Time.time. An entry whose value is
    /// below -1 or later than the current time protects its bundle from being unloaded.
    /// </summary>
    public static Dictionary<string, float> charAssetDownloadingDic = new Dictionary<string, float>();
    /// <summary>
    /// Maps each resource code to its full bundle URL. It is filled by AddCharUrl, AddRideUrl and
    /// AddPetUrl while LoadVersion runs, and it is read by every Get*Sprite method.
    /// </summary>
    public static Dictionary<string, string> charAssetUrlDic = new Dictionary<string, string>();

    /// <summary>
    /// Terminal state of the Update state machine. Reaching it starts the main scene, after which
    /// loadStep becomes 10, a value Update has no case for, so no further work runs.
    /// </summary>
    public const int ENDSTEP = 9;

    /// <summary>
    /// Set by the first Awake only and returned by GetInstance. Callers get null until some
    /// instance has awakened.
    /// </summary>
    private static ResourceManager _instance = null;

    public UIAtlas uiAtlas;
    public UIAtlas[] characterAtlases;
    public UIAtlas[] vehicleAtlases;
    public UIAtlas[] iconAtlases;

    /// <summary>
    /// Placeholder animations that the Get*Sprite methods assign to a sprite before its real bundle
    /// is requested, so the sprite has clips to play while it waits.
    /// </summary>
    public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad = null;
    public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad_ride = null;
    public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad_pet = null;
    public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad_boss = null;
    public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad_ancient = null;

    /// <summary>
    /// Resource codes, in order, whose versions come from the comma-separated CHAR line of the
    /// versions file. There are 85 codes, and the nth version value belongs to the nth code.
    /// </summary>
    string[] TOTAL_CHARS = new string[]{
        "CHAR1_S", "CHAR1_A", "CHAR1_B", "CHAR1_C", "CHAR1_D",
        "CHAR2_S", "CHAR2_A", "CHAR2_B", "CHAR2_C", "CHAR2_D",
        "CHAR3_S", "CHAR3_A", "CHAR3_B", "CHAR3_C", "CHAR3_D",
        "CHAR4_S", "CHAR4_A", "CHAR4_B", "CHAR4_C", "CHAR4_D",
        "CHAR5_S", "CHAR5_A", "CHAR5_B", "CHAR5_C", "CHAR5_D",
        "CHAR6_S", "CHAR6_A", "CHAR6_B", "CHAR6_C", "CHAR6_D",
        "CHAR7_S", "CHAR7_A", "CHAR7_B", "CHAR7_C", "CHAR7_D",
        "CHAR8_S", "CHAR8_A", "CHAR8_B", "CHAR8_C", "CHAR8_D",
        "CHAR9_S", "CHAR21_S", "CHAR22_S", "CHAR23_S", "CHAR24_S",
        "CHAR25_S", "CHAR26_S", "CHAR27_S", "CHAR28_S", "CHAR29_S",
        "CHAR30_S", "CHAR31_S", "CHAR32_S", "CHAR33_S", "CHAR34_S",
        "CHAR35_S", "CHAR36_S", "CHAR37_S", "CHAR38_S", "CHAR39_S",
        "CHAR40_S", "CHAR41_S", "CHAR42_S", "CHAR43_S", "CHAR44_S",
        "CHAR45_S", "CHAR46_S", "CHAR47_S", "CHAR48_S", "CHAR49_S",
        "CHAR50_S", "CHAR51_S", "CHAR52_S", "CHAR53_S", "CHAR54_S",
        "CHAR55_S", "CHAR56_S", "CHAR57_S", "CHAR58_S", "CHAR59_S",
        "CHAR11_L", "CHAR12_L", "CHAR13_L", "CHAR14_L", "CHAR15_L"
    };

    /// <summary>
    /// Resource codes, in order, matched position by position to the values on the RIDE line. There
    /// are 35 codes, with no RIDE22 or RIDE23, so the 22nd value belongs to RIDE24.
    /// </summary>
    string[] TOTAL_RIDES = new string[]{
        "RIDE1", "RIDE2", "RIDE3", "RIDE4", "RIDE5", 
        "RIDE6", "RIDE7", "RIDE8", "RIDE9", "RIDE10", "RIDE11", "RIDE12", "RIDE13", "RIDE14", "RIDE15",
        "RIDE16", "RIDE17", "RIDE18", "RIDE19", "RIDE20",
        "RIDE21", 
        "RIDE24", "RIDE25", 
        "RIDE26",
        "RIDE27", "RIDE28", "RIDE29", "RIDE30", "RIDE31",
        "RIDE32",
        "RIDE33",
        "RIDE34",
        "RIDE35",
        "RIDE36",
        "RIDE37",
    };

    string[] strDayCRT = new string[] { "chloe", "chris", "stella", "leo", "luke", "kylie", "lily", "scarlett" };

    /// <summary>
    /// loadStepNow divided by loadStepTotal gives the percentage shown on the loading label.
    /// loadStepTotal counts each version entry that LoadVersion registers for MAP, TIP, chars,
    /// rides and pets.
    /// </summary>
    private int loadStepNow = 0;
    private int loadStepTotal = 0;
    /// <summary>
    /// Update state. -1 keeps Update idle until Start sets it to 0. Odd values start a step, and
    /// even values wait for that step's coroutine to advance the count again.
    /// </summary>
    public int loadStep = -1;
    public int mapVersion = 0;

    /// <summary>
    /// Set by StopDownloading. While it is true, the per-asset download loops stop fetching and
    /// only wait.
    /// </summary>
    bool isSkipped = false;

    bool isLockResourceDownLoad = false;

    string resourceURL = string.Empty;
    string resourceLocal = string.Empty;

    public Dictionary<string, int> resVersions;
    /// <summary>
    /// Cache of animations loaded by name through GetSprite or SetSprite. RemoveAllResources clears
    /// it.
    /// </summary>
    Dictionary<string, tk2dSpriteAnimation> _animations;

    public static ResourceManager GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        // Only the first instance becomes the singleton and creates the animation cache. Later
        // instances leave _instance unchanged.
        if (_instance == null)
        {
            _instance = this;
            _animations = new Dictionary<string, tk2dSpriteAnimation>();
        }
    }

    void Start()
    {
        // Moves the state machine out of its idle -1 state. From here Update begins polling for
        // the resource URL.
        this.loadStep = 0;
        this.isSkipped = false;
    }

    /// <summary>
    /// Chooses the base resource URL for the server the game targets and makes this object active,
    /// so its Update state machine runs.
    /// </summary>
    public void StartLoadResource()
    {
        this.mapVersion = 1;
        this.gameObject.SetActive(true);

        // ALPHA uses its own host, while BETA and REAL share resourcePolicy. Any other value opens
        // a popup whose close handler ends the application.
        switch (((LormevexOrgServer)LormevexServer.instance)._targetServer)
        {
            case LormevexOrgServer.SERVER.ALPHA:
                this.resourceURL = "http://alpha-cdn.example/share/resources_alpha/";
                break;
            case LormevexOrgServer.SERVER.BETA:
                this.resourceURL = resourcePolicy;
                break;
            case LormevexOrgServer.SERVER.REAL:
                this.resourceURL = resourcePolicy;
                break;
            default:
                UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_FORCEEND_APP, "ok", new UISystemPopup.ExcuteAfterClose(NetworkManager.GetInstance().OnEndApplication));
                break;
        }

        // When set, the map step is served by LoadMapInEditor instead of a download, and a local
        // folder under the data path is recorded.
        if (this.isLockResourceDownLoad)
        {
            SceneManager.GetInstance().loadingGuidMessageLabel.text = "LOAD MAPFILE FROM LOCAL DISC";
            this.resourceLocal = UnityEngine.Application.dataPath + "/08_DLC/";
        }
    }

    /// <summary>
    /// Jumps the state machine straight to ENDSTEP and marks the download loops as skipped. A call
    /// made once loadStep is already ENDSTEP or later does nothing, so the hand-off to the main
    /// scene happens only once.
    /// </summary>
    public void StopDownloading()
    {
        if (this.loadStep >= ENDSTEP) // STOP
        {
            return;
        }

        this.isSkipped = true;
        this.loadStep = ENDSTEP; // terminate
    }

    void Update()
    {
        // Normal path: 0 waits, 1 starts LoadVersion (which moves the count from 2 to 3), 3 starts
        // the map step (4 to 5), 5 starts LoadTip (6 to 7), 7 shows the skip button and jumps to
        // 9, and 9 starts the game.
        switch (this.loadStep)
        {
            case 0:
                // "none" means the network layer has not yet decided. An empty string keeps the
                // URL chosen by StartLoadResource, and any other value replaces it before any URL
                // is built from it.
                if (NetworkManager.GetInstance().setResUrl != "none")
                {
                    if (NetworkManager.GetInstance().setResUrl != string.Empty)
                    {
                        this.resourceURL = NetworkManager.GetInstance().setResUrl;
                    }
                    this.loadStep = 1;
                }
                break;
            case 1:
                this.StartCoroutine(this.LoadVersion());
                // This runs after StartCoroutine returns, which happens at the coroutine's first
                // yield. loadStep becomes 2 here, and LoadVersion raises it to 3 later.
                this.loadStep = this.loadStep + 1;
                break;
            case 3:
                if (this.isLockResourceDownLoad)
                {
                    // LoadMapInEditor raises loadStep from 3 to 4 at once, and the line below then
                    // raises it to 5. The map download is skipped and the tip step starts on the
                    // next frame.
                    this.LoadMapInEditor();
                }
                else
                {
                    this.StartCoroutine(this.LoadMap());
                }
                this.loadStep = this.loadStep + 1;
                break;
            case 5:
                // If LoadTip finds no TIP entry and the cache is ready, it increments loadStep
                // before its first yield. The count is then 6 when control returns here, and this
                // line still lands it on 7.
                this.StartCoroutine(this.LoadTip());
                this.loadStep = this.loadStep + 1;
                break;

            case 7:
                // StopDownloading sets loadStep to ENDSTEP, so this case runs only once, and the
                // next frame finishes startup.
                SceneManager.GetInstance().ShowSkipDownloadButton();
                this.StopDownloading();
                break;
            case ENDSTEP:

                // Final hand-off: the map data list is set up, then the main scene starts.
                // loadStep becomes 10 so this case never repeats.
                Main.GetInstance().mapDataList.setMapDatas();
                Starter_PlayScene.GetInstance().StartMain();
                this.loadStep = this.loadStep + 1;
                break;
        }
    }

    /// <summary>
    /// Downloads the versions file, registers a version for every code, and fills the URL table. On
    /// success it advances loadStep from 2 to 3. On a download error it leaves loadStep unchanged
    /// and shows a popup whose close handler restarts the application.
    /// </summary>
    IEnumerator LoadVersion()
    {
        // Waits until Unity's asset cache is ready before any network request is made.
        while (!Caching.ready)
        {
            yield return null;
        }

        // Created fresh on each run, so versions from an earlier run are dropped. Dictionary.Add
        // then throws if the file lists the same key twice.
        resVersions = new Dictionary<string, int>();
        WWW www = new WWW(resourceURL + "versions_650.txt");

        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.05f);
        }


        if (www.error != null)
        {
            UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.ERROR_RESOURCEDOWN_RESTART, www.error), "ok", new UISystemPopup.ExcuteAfterClose(NetworkManager.GetInstance().OnRestartApplication));
        }
        else
        {
            string verStr = www.text;
            // Tabs are removed, and CRLF is folded to CR before splitting on CR. A line break
            // written as LF alone is therefore not treated as a line break here.
            verStr = verStr.Replace("\t", string.Empty);
            verStr = verStr.Replace("\r\n", "\r");
            string[] verStr2 = verStr.Split('\r');
            for (int i = 0; i < verStr2.Length; i++)
            {
                if (verStr2[i].Trim().Length == 0)
                {
                    continue;
                }
                // Each line has the form KEY:value. For example, "MAP:12" registers MAP with
                // version 12, and int.Parse throws if the value is not an integer.
                string[] verInfo = verStr2[i].Split(':');

                switch (verInfo[0])
                {
                    case "MAP":
                    case "TIP":
                        // MAP and TIP each hold one version, and each counts as one progress step.
                        resVersions.Add(verInfo[0], int.Parse(verInfo[1]));
                        this.loadStepTotal++;
                        continue;
                    case "CHAR":
                        string[] vers = verInfo[1].Split(',');
                        // A list shorter than TOTAL_CHARS is replaced by copies of its first
                        // value. For example, "CHAR:3" gives all 85 codes version 3. Values beyond
                        // the 85th are ignored.
                        if (vers.Length < TOTAL_CHARS.Length)
                        {
                            string tmpVer = vers[0];
                            vers = new string[TOTAL_CHARS.Length];
                            for (int tmpi = 0; tmpi < TOTAL_CHARS.Length; tmpi++)
                            {
                                vers[tmpi] = tmpVer;
                            }
                        }
                        int ccount = 0;
                        foreach (string k in TOTAL_CHARS)
                        {
                            resVersions.Add(k, int.Parse(vers[ccount]));
                            // Registers the URL as each version is added, so every code in
                            // resVersions that came from this line also has a URL in
                            // charAssetUrlDic.
                            AddCharUrl(k);
                            this.loadStepTotal++;
                            ccount++;
                        }
                        continue;
                    case "RIDE":
                        vers = verInfo[1].Split(',');
                        if (vers.Length < TOTAL_RIDES.Length)
                        {
                            string tmpVer = vers[0];
                            vers = new string[TOTAL_RIDES.Length];
                            for (int tmpi = 0; tmpi < TOTAL_RIDES.Length; tmpi++)
                            {
                                vers[tmpi] = tmpVer;
                            }
                        }
                        int rcount = 0;
                        foreach (string k in TOTAL_RIDES)
                        {
                            resVersions.Add(k, int.Parse(vers[rcount]));
                            AddRideUrl(k);
                            this.loadStepTotal++;
                            rcount++;
                        }
                        continue;

                    case "PET":                         
                        vers = verInfo[1].Split(',');

                        // The same padding rule as for chars: a list shorter than 141 entries
                        // gives every pet, boss, miniboss and ancient the first value.
                        if (vers.Length < NUM_TOTAL_PETS)
                        {
                            string tmpVer = vers[0];
                            vers = new string[NUM_TOTAL_PETS];
                            for (int tmpi = 0; tmpi < NUM_TOTAL_PETS; tmpi++)
                            {
                                vers[tmpi] = tmpVer;
                            }
                        }

                        // One running index walks through the version list across all eleven
                        // groups in a fixed order. Index 0 is PET_N_001, index 26 is PET_R_001,
                        // and index 132 is ANCIENT_001. The group order must match the order of
                        // values on the PET line.
                        int pcount = 0;
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_N; tmpi++)
                        {
                            // Codes are numbered from 1 with three digits, so group index 0
                            // becomes PET_N_001 and index 25 becomes PET_N_026.
                            string tmpCharName = string.Format("PET_N_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_R; tmpi++)
                        {
                            string tmpCharName = string.Format("PET_R_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_S; tmpi++)
                        {
                            string tmpCharName = string.Format("PET_S_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_X; tmpi++)
                        {
                            string tmpCharName = string.Format("PET_X_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_L; tmpi++)
                        {
                            string tmpCharName = string.Format("PET_L_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_P; tmpi++)
                        {
                            string tmpCharName = string.Format("PET_P_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_M; tmpi++)
                        {
                            string tmpCharName = string.Format("PET_M_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_PETS_U; tmpi++)
                        {
                            string tmpCharName = string.Format("PET_U_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_BOSS; tmpi++)
                        {
                            // Bosses, minibosses and ancients are filed under the pets folder by
                            // AddPetUrl, and they count as progress steps like pets.
                            string tmpCharName = string.Format("BOSS_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_MINIBOSS; tmpi++)
                        {
                            string tmpCharName = string.Format("MINIBOSS_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        for (int tmpi = 0; tmpi < NUM_TOTAL_ANCIENT; tmpi++)
                        {
                            string tmpCharName = string.Format("ANCIENT_{0:d3}", tmpi + 1);
                            resVersions.Add(tmpCharName, int.Parse(vers[pcount++]));
                            this.loadStepTotal++;
                            AddPetUrl(tmpCharName);
                        }
                        continue;
                }

                // Keys other than MAP, TIP, CHAR, RIDE and PET are stored as single versions
                // without a URL or a progress step. The SetLoad* coroutines look up backgrounds,
                // lands, monsters, pet tails and BGMs under these keys.
                resVersions.Add(verInfo[0], int.Parse(verInfo[1]));
            }
            // Progress restarts from zero now that loadStepTotal holds the full count of
            // registered entries.
            this.loadStepNow = 0;
            this.loadStep = this.loadStep + 1;
        }
        // Disposes the request whether the download succeeded or failed.
        if (www != null)
        {
            www.Dispose();
            www = null;
        }
    }

    private void AddCharUrl(string charCode)
    {
        // For example, code CHAR1_S gives resourceURL + "chars" + suffix + "/CHAR1_S" + suffix +
        // "_a.unity3d". The URL uses whatever resourceURL holds when LoadVersion runs.
        string url = resourceURL + "chars" + UNITY_VERSION + "/" + charCode + UNITY_VERSION + "_a.unity3d";

        // An existing entry is overwritten rather than added again. The static table can therefore
        // be refilled by a later LoadVersion run without throwing.
        if (!charAssetUrlDic.ContainsKey(charCode))
        {
            charAssetUrlDic.Add(charCode, url);
        }
        else
        {
            charAssetUrlDic[charCode] = url;
        }
    }

    private void AddRideUrl(string rideCode)
    {
        // Same pattern as AddCharUrl, but under the rides folder. Rides share the same URL table
        // as chars and pets.
        string url = resourceURL + "rides" + UNITY_VERSION + "/" + rideCode + UNITY_VERSION + "_a.unity3d";

        if (!charAssetUrlDic.ContainsKey(rideCode))
        {
            charAssetUrlDic.Add(rideCode, url);
        }
        else
        {
            charAssetUrlDic[rideCode] = url;
        }
    }

    private void AddPetUrl(string petCode)
    {
        // Used for pets, bosses, minibosses and ancients alike, so all of them resolve to the pets
        // folder.
        string url = resourceURL + "pets" + UNITY_VERSION + "/" + petCode + UNITY_VERSION + "_a.unity3d";

        if (!charAssetUrlDic.ContainsKey(petCode))
        {
            charAssetUrlDic.Add(petCode, url);
        }
        else
        {
            charAssetUrlDic[petCode] = url;
        }
    }

    /// <summary>
    /// Downloads the map bundle named by the MAP version, such as maps4pd_v12_a.unity3d for version
    /// 12. It shows the progress label while waiting and advances loadStep from 4 to 5 on success.
    /// </summary>
    IEnumerator LoadMap()
    {
        while (!Caching.ready)
        {
            yield return null;
        }
        string url = string.Empty;

        // Throws KeyNotFoundException if the versions file had no MAP line.
        url = this.resourceURL + "maps4pd_v" + resVersions["MAP"] + "_a.unity3d";

        using (WWW www = new WWW(url))
        {
            while (!www.isDone)
            {
                SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, (int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f));
                yield return new WaitForSeconds(0.05f);
            }

            if (www.error != null)
            {
                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.ERROR_RESOURCEDOWN_RESTART, www.error), "ok", new UISystemPopup.ExcuteAfterClose(NetworkManager.GetInstance().OnRestartApplication));
            }
            else
            {
                // Unload(true) releases the bundle and any objects loaded from it. Nothing is
                // kept, and success only moves the state machine on.
                www.assetBundle.Unload(true);
                this.loadStep++;
            }
        }
    }
    
    /// <summary>
    /// Fetches the tip bundle and fills the game's tip text and tip list. Whether the TIP entry is
    /// missing or the download succeeds, it advances loadStep by one. On error it shows the restart
    /// popup instead.
    /// </summary>
    IEnumerator LoadTip()
    {
        while (!Caching.ready)
        {
            yield return null;
        }
        // With no TIP version there is nothing to fetch, so the step is counted as done at once.
        if (!resVersions.ContainsKey("TIP"))
        {
            this.loadStep++;
            yield break;
        }

        string url = string.Empty;

        url = this.resourceURL + "tip_" + resVersions["TIP"] + "_a.unity3d";

        using (WWW www = new WWW(url))
        {
            while (!www.isDone)
            {
                SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, (int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f));
                yield return new WaitForSeconds(0.05f);
            }

            if (www.error != null)
            {
                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.ERROR_RESOURCEDOWN_RESTART, www.error), "ok", new UISystemPopup.ExcuteAfterClose(NetworkManager.GetInstance().OnRestartApplication));
            }
            else
            {
                AssetBundle bundle = www.assetBundle;

                // The raw text is kept whole. The copy below removes CR characters and is split on
                // '|' into individual tips.
                lormevex.GAME_DATA.todayTip = ((TextAsset)bundle.Load("tip_a")).text;
                StringBuilder tmpStr = new StringBuilder(((TextAsset)bundle.Load("tip_a")).text);
                tmpStr.Replace("\r",string.Empty);
                string[] tmpArr = tmpStr.ToString().Split('|');
                for (int i = 0; i < tmpArr.Length; i++)
                {
                    // Tips are appended to the existing list without clearing it.
                    lormevex.GAME_DATA.todayTips.Add(tmpArr[i]);
                }

                // Unload(true) is safe here because only strings copied out of the TextAsset are
                // kept.
                bundle.Unload(true);
                this.loadStep++;
            }
        }
    }

    /// <summary>
    /// Starts LoadBackground. The callback receives the texture when the bundle arrives, possibly
    /// several frames later.
    /// </summary>
    public void SetLoadBackground(Action<Texture> fnc, string str)
    {
        StartCoroutine(LoadBackground(fnc, str));
    }

    /// <summary>
    /// Loads the named texture from backgrounds/&lt;name&gt;_v&lt;version&gt;. The version from
    /// resVersions is also passed as the cache version, so an unchanged number is served from the
    /// local cache. The name must have its own line in the versions file, or the lookup throws.
    /// </summary>
    IEnumerator LoadBackground(Action<Texture> fnc, string str)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = "";
        url += resourceURL + "backgrounds" + UNITY_VERSION + "/" + str + "_v" + resVersions[str] + "_a.unity3d";

        using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[str]))
        {
            yield return www;
            // The object inside the bundle is looked up by the same name as the bundle's key.
            fnc(www.assetBundle.Load(str, typeof(Texture)) as Texture);
            // Unload(false) frees the bundle but keeps the texture already handed to the callback
            // alive.
            www.assetBundle.Unload(false);
        }
    }

    /// <summary>
    /// Starts LoadLand, which passes a tk2dSpriteAnimation to the callback once its bundle is
    /// loaded.
    /// </summary>
    public void SetLoadLand(Action<tk2dSpriteAnimation> fnc, string str)
    {
        StartCoroutine(LoadLand(fnc, str));
    }

    /// <summary>
    /// Same flow as LoadBackground, under the lands folder, loading a tk2dSpriteAnimation named
    /// like the key.
    /// </summary>
    IEnumerator LoadLand(Action<tk2dSpriteAnimation> fnc, string str)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = "";
        url += resourceURL + "lands" + UNITY_VERSION + "/" + str + "_v" + resVersions[str] + "_a.unity3d";

        using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[str]))
        {
            yield return www;
            fnc(www.assetBundle.Load(str, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation);
            www.assetBundle.Unload(false);
        }
    }

    /// <summary>
    /// Starts LoadMonster, which passes a monster animation to the callback once its bundle is
    /// loaded.
    /// </summary>
    public void SetLoadMonster(Action<tk2dSpriteAnimation> fnc, string str)
    {
        StartCoroutine(LoadMonster(fnc, str));
    }

    /// <summary>
    /// Same flow as LoadLand, under the monsters folder. The key must have its own line in the
    /// versions file.
    /// </summary>
    IEnumerator LoadMonster(Action<tk2dSpriteAnimation> fnc, string str)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = "";

        url += resourceURL + "monsters" + UNITY_VERSION + "/" + str + "_v" + resVersions[str] + "_a.unity3d";

        using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[str]))
        {
            yield return www;
            fnc(www.assetBundle.Load(str, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation);
            www.assetBundle.Unload(false);
        }
    }

    /// <summary>
    /// The index is not used for loading. It is passed back to the callback with the object, so the
    /// caller can tell which slot the result belongs to.
    /// </summary>
    public void SetLoadPettail(Action<GameObject, int> fnc, string str, int idx)
    {
        StartCoroutine(LoadPettail(fnc, str, idx));
    }

    /// <summary>
    /// Same cache-or-download flow, under the pettails folder, loading a GameObject and returning
    /// it together with idx.
    /// </summary>
    IEnumerator LoadPettail(Action<GameObject, int> fnc, string str, int idx)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = "";

        url += resourceURL + "pettails" + UNITY_VERSION + "/" + str + "_v" + resVersions[str] + "_a.unity3d";

        using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[str]))
        {
            yield return www;
            fnc(www.assetBundle.Load(str, typeof(GameObject)) as GameObject, idx);
            www.assetBundle.Unload(false);
        }
    }

    public void SetLoadBGM(Action<GameObject> fnc, string str)
    {
        StartCoroutine(LoadBGM(fnc, str));
    }

    /// <summary>
    /// Same cache-or-download flow, under the bgms folder, loading a GameObject for the callback.
    /// </summary>
    IEnumerator LoadBGM(Action<GameObject> fnc, string str)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = "";
        url += resourceURL + "bgms" + UNITY_VERSION + "/" + str + "_v" + resVersions[str] + "_a.unity3d";

        using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[str]))
        {
            yield return www;
            fnc(www.assetBundle.Load(str, typeof(GameObject)) as GameObject);
            www.assetBundle.Unload(false);
        }
    }
    
    /// <summary>
    /// Walks codes CHAR1, CHAR2, and so on while a version exists for each. Codes already in
    /// charAssetDic count as done, and the rest are downloaded into the cache and released. The
    /// walk ends at the first gap or error, and loadStep is then set to 7.
    /// </summary>
    IEnumerator LoadChar()
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = string.Empty;

        int charVerIndex = 1;

        while (resVersions.ContainsKey("CHAR" + charVerIndex))
        {
            // While skipped, the loop waits without changing the index, so it stays here for as
            // long as isSkipped remains true.
            if (this.isSkipped)
            {
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            string charName = "CHAR" + charVerIndex;

            url = charAssetUrlDic[charName];
            Debug.Log("LOAD CHAR DATA Ver." + resVersions[charName] + " : " + url);

            // An already loaded bundle advances the progress count but is not downloaded again.
            if (charAssetDic.ContainsKey(charName))
            {
                this.loadStepNow += 1;
                SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.CHECKVERSION_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                charVerIndex++;
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[charName]))
            {
                this.loadStepNow++;
                int progressIndex = 0;
                while (!www.isDone)
                {
                    // Until any bytes arrive, the label uses the version-check text. After that it
                    // switches to the loading text, using the same percentage.
                    if (www.progress == 0)
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.CHECKVERSION_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    else
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    progressIndex++;
                    yield return new WaitForSeconds(0.05f);
                }



                if (www.error != null)
                {
                    break;
                }
                else
                {
                    // The bundle is only downloaded so it lands in the cache. Unload(true) then
                    // releases it completely.
                    www.assetBundle.Unload(true);
                }
                charVerIndex++;
            }
        }

        this.loadStep = 7;
    }

    /// <summary>
    /// Two passes with the same per-asset logic as LoadChar. The first covers RIDE1, RIDE2, and so
    /// on, and the second covers RIDE1_1, RIDE2_1, and so on. Each pass stops at the first missing
    /// key or error, and loadStep is then set to ENDSTEP.
    /// </summary>
    IEnumerator LoadVehicle()
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = string.Empty;

        int charVerIndex = 1;

        while (resVersions.ContainsKey("RIDE" + charVerIndex))
        {
            if (this.isSkipped)
            {
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            string charName = "RIDE" + charVerIndex;

            url = charAssetUrlDic[charName];
            Debug.Log("LOAD RIDE DATA Ver." + resVersions[charName] + " : " + url);
            if (charAssetDic.ContainsKey(charName))
            {
                this.loadStepNow += 1;
                SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, (int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f));
                charVerIndex++;
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[charName]))
            {
                this.loadStepNow++;
                int progressIndex = 0;
                while (!www.isDone)
                {
                    if (www.progress == 0)
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.CHECKVERSION_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    else
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    progressIndex++;
                    yield return new WaitForSeconds(0.05f);
                }

                if (www.error != null)
                {
                    break;
                }
                else
                {
                    www.assetBundle.Unload(true);
                }

                charVerIndex++;
            }
        }
        
        // The second pass restarts the index at 1 for the _1 variant codes.
        charVerIndex = 1;
        while (resVersions.ContainsKey("RIDE" + charVerIndex + "_1"))
        {
            if (this.isSkipped)
            {
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            string charName = "RIDE" + charVerIndex + "_1";

            url = charAssetUrlDic[charName];
            Debug.Log("LOAD RIDE DATA Ver." + resVersions[charName] + " : " + url);
            if (charAssetDic.ContainsKey(charName))
            {
                this.loadStepNow += 1;
                SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, (int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f));
                charVerIndex++;
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[charName]))
            {
                this.loadStepNow += 1;
                int progressIndex = 0;
                while (!www.isDone)
                {
                    if (www.progress == 0)
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.CHECKVERSION_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    else
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    progressIndex++;
                    yield return new WaitForSeconds(0.05f);
                }

                if (www.error != null)
                {
                    break;
                }
                else
                {
                    www.assetBundle.Unload(true);
                }
                
                charVerIndex++;
            }
        }

        this.loadStep = ENDSTEP;
    }

    /// <summary>
    /// Walks every key of resVersions and downloads those whose first three characters are PET into
    /// the cache. Keys beginning BOSS, MINIBOSS or ANCIENT do not match and are passed over. It
    /// stops at the first error and ends at ENDSTEP.
    /// </summary>
    IEnumerator LoadPet()
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = string.Empty;

        int charVerIndex = 1;

        foreach (string petCode in resVersions.Keys)
        {
            if (this.isSkipped)
            {
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            if (petCode.Substring(0, 3) != "PET")
            {
                continue;
            }

            string charName = petCode;

            url = charAssetUrlDic[charName];
            Debug.Log("LOAD PET DATA Ver." + resVersions[charName] + " : " + url);

            if (charAssetDic.ContainsKey(charName))
            {
                this.loadStepNow += 1;
                SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.CHECKVERSION_RESOURCE, (int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f));
                charVerIndex++;
                yield return new WaitForSeconds(0.05f);
                continue;
            }

            using (WWW www = WWW.LoadFromCacheOrDownload(url, resVersions[charName]))
            {
                this.loadStepNow++;
                int progressIndex = 0;
                while (!www.isDone)
                {
                    if (www.progress == 0)
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.CHECKVERSION_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    else
                    {
                        SceneManager.GetInstance().loadingGuidMessageLabel.text = string.Format(TextDatas.LOADING_RESOURCE, ((int)(((float)this.loadStepNow / (float)this.loadStepTotal) * 100f)));
                    }
                    progressIndex++;
                    yield return new WaitForSeconds(0.05f);
                }
                
                if (www.error != null)
                {
                    break;
                }
                else
                {
                    www.assetBundle.Unload(true);
                }

                charVerIndex++;
            }
        }
        this.loadStep = ENDSTEP;
    }
    
    /// <summary>
    /// Used instead of LoadMap when isLockResourceDownLoad is set. It only advances loadStep,
    /// without loading any map.
    /// </summary>
    void LoadMapInEditor()
    {
        this.loadStep++;
    }

    /// <summary>
    /// Fills the caller's list with the non-empty lines of the text, splitting on '\n' only. A null
    /// list is created first, and an existing list is cleared, so it ends up holding only this
    /// asset's lines. With CRLF text each line keeps its trailing '\r'.
    /// </summary>
    public void LoadMapFromCache(TextAsset textAsset_p, ref List<string> mapList_p)
    {
        if (mapList_p == null)
        {
            mapList_p = new List<string>();
        }
        mapList_p.Clear();

        string[] loaded = textAsset_p.text.Split('\n');
        for (int i = 0; i < loaded.Length; ++i)
        {
            if (loaded[i].Length > 0)
            {
                mapList_p.Add(loaded[i]);
            }
        }
    }

    /// <summary>
    /// Drops the cached animations first, so they are no longer referenced from here before Unity
    /// unloads unused assets and a garbage collection runs.
    /// </summary>
    public void RemoveAllResources()
    {
        _animations.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Replaces any existing entry. If the object is not a tk2dSpriteAnimation, the 'as' cast
    /// stores null under the name.
    /// </summary>
    private void SetSprite(string name, UnityEngine.Object loadedObj)
    {
        if (_animations.ContainsKey(name))
        {
            _animations.Remove(name);
        }
        _animations.Add(name, loadedObj as tk2dSpriteAnimation);
    }

    /// <summary>
    /// Returns the cached animation, or loads it by name from Resources and caches it. A failed
    /// load returns null and caches nothing, so the next call tries Resources again.
    /// </summary>
    public tk2dSpriteAnimation GetSprite(string name)
    {
        tk2dSpriteAnimation result = null;

        if(_animations.TryGetValue(name, out result) == false)
        {
            UnityEngine.Object loadedObj = null;
            loadedObj = UnityEngine.Resources.Load(name, typeof(tk2dSpriteAnimation));
            if (loadedObj == null)
                return null;
            _animations.Add(name, loadedObj as tk2dSpriteAnimation);
            return _animations[name];
        }
        return result;
    }

    /// <summary>
    /// Prefixes the code to build the ancient key. For example, "7" becomes ANCIENT_007, the form
    /// LoadVersion registers with {0:d3}. The placeholder clip plays while StartDownloadResource is
    /// given the key, URL and version.
    /// </summary>
    public void GetAncientSprite(string code, tk2dAnimatedSprite targetAnimatedSprite, string strClip = "run")
    {
        code = "ANCIENT_00" + code;
        targetAnimatedSprite.anim = this.temporarySpriteAnimatioForBeforeLoad_ancient;
        targetAnimatedSprite.Play(strClip);
        targetAnimatedSprite.StartDownloadResource(code, charAssetUrlDic[code], resVersions[code], code, strClip);
    }

    /// <summary>
    /// Uses the code as given as the key into both the URL table and the version table. The code
    /// must therefore be a registered key such as BOSS_001, or the lookup throws.
    /// </summary>
    public void GetBossSprite(string code, tk2dAnimatedSprite targetAnimatedSprite, string strClip = "run")
    {
        targetAnimatedSprite.anim = this.temporarySpriteAnimatioForBeforeLoad_boss;
        targetAnimatedSprite.Play(strClip);
        targetAnimatedSprite.StartDownloadResource(code, charAssetUrlDic[code], resVersions[code], code, strClip);
    }

    public void GetPetSprite(string code, tk2dAnimatedSprite targetAnimatedSprite, string strClip = "run")
    {
        targetAnimatedSprite.anim = this.temporarySpriteAnimatioForBeforeLoad_pet;
        targetAnimatedSprite.Play(strClip);
        // A pet that the player's pet data does not report as serviced marks the player as a
        // cheater. The sprite request still goes ahead.
        if (!PlayerInfo.GetInstance().petDatasDic.IsPetServiced(code))
        {
            PerformanceManager.GetInstance().SetCheater();
        }
        targetAnimatedSprite.StartDownloadResource(code, charAssetUrlDic[code], resVersions[code], code, strClip);
    }
    
    /// <summary>
    /// Convenience overload that plays the "run" motion.
    /// </summary>
    public void GetRunnerSprite(string name, tk2dAnimatedSprite targetAnimatedSprite, bool isVehicle_p = false)
    {
        GetRunnerSprite(name, targetAnimatedSprite, "run", isVehicle_p);
    }
    public void GetRunnerSprite(string name, tk2dAnimatedSprite targetAnimatedSprite, string motionName_p, bool isVehicle_p)
    {
        // Vehicles and characters get different placeholder animations.
        if (isVehicle_p)
        {
            targetAnimatedSprite.anim = this.temporarySpriteAnimatioForBeforeLoad_ride;
        }
        else
        {
            targetAnimatedSprite.anim = this.temporarySpriteAnimatioForBeforeLoad;
        }

        // A code with no registered URL keeps the placeholder and requests nothing.
        if (!charAssetUrlDic.ContainsKey(name))
        {
            return;
        }

        targetAnimatedSprite.StartDownloadResource(name, charAssetUrlDic[name], resVersions[name], name, motionName_p);
    }

    public void GetRunnerWingSprite(string name, tk2dAnimatedSprite targetAnimatedSprite)
    {
        targetAnimatedSprite.anim = this.temporarySpriteAnimatioForBeforeLoad;
        // Same character bundle and version as the runner, but with name + "_wing" passed as the
        // fourth argument and the "run" clip.
        targetAnimatedSprite.StartDownloadResource(name, charAssetUrlDic[name], resVersions[name], name + "_wing", "run");
    }

    /// <summary>
    /// Collects every code the current loadout, the relay loadout, the pet-combine popup and the
    /// friend preview still need. It then unloads and removes every other finished bundle in
    /// charAssetDic whose charAssetDownloadingDic value is between -1 and the current time
    /// inclusive, and finally closes the preview panel.
    /// </summary>
    public static void RemoveUnusedResouces()
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        indexChar = playerInfo.GetCharacterData(playerInfo.type).getSpriteName();
        indexVehicle = playerInfo.vehicle;
        indexPet = string.Empty;
        if (playerInfo.petData != null)
        {
            indexPet = playerInfo.petData.code;
        }
        indexPet2 = string.Empty;
        if (playerInfo.petData2 != null)
        {
            indexPet2 = playerInfo.petData2.code;
        }
        indexAncient = string.Empty;
        // An empty equipped entry means no ancient and leaves the key empty. Otherwise the key is
        // ANCIENT_ plus the part of the type after the first underscore, so a type of "A_007"
        // gives ANCIENT_007.
        if (lormevex.GAME_DATA.equippedAncients["M"] != string.Empty)
        {
            indexAncient = "ANCIENT_";
            indexAncient += lormevex.GAME_DATA.ancientDatas[lormevex.GAME_DATA.equippedAncients["M"]].type.Split('_')[1];
        }
    
        indexRelayChar = string.Empty;
        if (playerInfo.GetCharacterData(playerInfo.relayReadyCharacter) != null)
        {
            indexRelayChar = playerInfo.GetCharacterData(playerInfo.relayReadyCharacter).getSpriteName();
        }
        indexRelayVehicle = playerInfo.relayVehicle;
        indexRelayPet = string.Empty;
        if (playerInfo.relayPetData != null)
        {
            indexRelayPet = playerInfo.relayPetData.code;
        }
        indexRelayPet2 = string.Empty;
        if (playerInfo.relayPetData2 != null)
        {
            indexRelayPet2 = playerInfo.relayPetData2.code;
        }
        indexRelayAncient = string.Empty;
        if (lormevex.GAME_DATA.equippedAncients["R"] != string.Empty)
        {
            indexRelayAncient = "ANCIENT_";
            indexRelayAncient += lormevex.GAME_DATA.ancientDatas[lormevex.GAME_DATA.equippedAncients["R"]].type.Split('_')[1];
        }

        // Protects the pet currently shown in the pet-combine popup, if there is one.
        indexCombinePet = string.Empty;
        if (UIManager.GetInstance().popupChangePet.petCombineBefore != null && UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData != null)
        {
            indexCombinePet = UIManager.GetInstance().popupChangePet.petCombineBefore._nowPetData.code;
        }

        List<string> deleteTargets = new List<string>();
        foreach (string x in ResourceManager.charAssetDic.Keys)
        {
            if (x == indexChar || x == indexVehicle || x == indexPet || x == indexPet2 || x == indexAncient || 
                x == indexRelayChar || x == indexRelayVehicle || x == indexRelayPet || x == indexRelayPet2 || x == indexRelayAncient || x == indexCombinePet)
            {
                continue;
            }
            
            // Both the preview vehicle and its _1 variant are kept, because vehicles can use
            // either code.
            if (x == ResourceManager.friendPreViewChar ||
                x == ResourceManager.friendPreViewVehicle ||
                x == ResourceManager.friendPreViewVehicle + "_1" ||
                x == ResourceManager.friendPreViewPet ||
                x == friendPreViewCharPet2)
            {
                continue;
            }

            // A code missing from the downloading table, timed below -1, or timed later than now
            // is kept for this pass.
            if (!ResourceManager.charAssetDownloadingDic.ContainsKey(x) ||
                ResourceManager.charAssetDownloadingDic[x] < -1 ||
                ResourceManager.charAssetDownloadingDic[x] > Time.time)
            {
                continue;
            }

            // Requests still in progress are skipped. Only finished ones are unloaded, and a null
            // bundle is skipped but its entry is still removed.
            if (charAssetDic.ContainsKey(x) && charAssetDic[x].isDone == true)
            {
                if (charAssetDic[x].assetBundle != null)
                {
                    charAssetDic[x].assetBundle.Unload(true);
                }
                deleteTargets.Add(x);
            }
        }
        // Removal happens after the loop because the dictionary cannot be changed while its keys
        // are being enumerated.
        for (int i = 0; i < deleteTargets.Count; i++)
        {
            ResourceManager.charAssetDic.Remove(deleteTargets[i]);
        }

        UIManager.GetInstance().previewPanel.OnClickClose(null);
    }

    public static string friendPreViewChar;
    public static string friendPreViewVehicle;
    public static string friendPreViewPet;
    public static string friendPreViewCharPet2;
    /// <summary>
    /// Scratch values filled at the start of each RemoveUnusedResouces call with the codes that
    /// must survive pruning.
    /// </summary>
    private static string indexChar;
    private static string indexVehicle;
    private static string indexPet;
    private static string indexPet2;
    private static string indexAncient;
    private static string indexRelayChar;
    private static string indexRelayVehicle;
    private static string indexRelayPet;
    private static string indexRelayPet2;
    private static string indexRelayAncient;
    private static string indexCombinePet;
    private static Dictionary<string, int> gl;
    /// ios, android 경로 다름
    private string getPath()
    {
        // Builds the chars folder path under the temporary cache path and creates the folder if it
        // does not exist yet, so callers can write to it straight away.
        string path_cache = UnityEngine.Application.temporaryCachePath + "/chars/";
        if (!Directory.Exists(path_cache))
        {
            Directory.CreateDirectory(path_cache);
        }
        return path_cache;
    }

}
