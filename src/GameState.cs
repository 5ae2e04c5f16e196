/*
 * Runs the splash flow and global back-button handling from one persistent object. Awake may wipe
 * PlayerPrefs, schedules a short-delayed async load of either the Menus scene or Level1 based on a
 * tutorial preference, fires launch analytics and ad startup calls, and starts a delayed Play
 * Games sign-in. Update shows load progress and, on Escape or Space, routes the back action by the
 * shared Constants.Current_Scene value, which many branches also rewrite. OnApplicationPause shows
 * a resume ad and may pause gameplay once the app has run long enough.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SocialPlatforms;

public class GameState : MonoBehaviour
{
    /// <summary>
    /// Seconds of real time since startup during which pause and resume events are ignored
    /// entirely.
    /// </summary>
    private const float INIT_TIME = 25f;
    /// <summary>
    /// Set by the first pause event after INIT_TIME, which is otherwise ignored; only later resumes
    /// show the ad and may pause gameplay.
    /// </summary>
    private bool doneInit = false;
    private bool shownOnce = false;
    // Use this for initialization

    GameObject levelSelect, mainMenu;
    public TopBarScript topbar;
    void Awake()
    {
        // Runs before any preference is read in Awake, so with clearpref set the tutorial check
        // below sees freshly cleared preferences.
        if (clearpref)
        {
            PlayerPrefs.DeleteAll();
        }
        // The scene loaders are started by name through Invoke after 0.1 seconds, so renaming
        // loadGameplayScene or loadGameplayScenDirect would stop them without a compile error.
        if (PreferenceManager.getGameTutorialShowin())
        {
            Invoke("loadGameplayScene", 0.1f);
        }
        else
        {
            Invoke("loadGameplayScenDirect", 0.1f);
            PreferenceManager.setPlayerPreviousXP(1);
        }

        
        

        // Keeps this object, and with it the back-button handling in Update, alive across every
        // scene load it triggers.
        DontDestroyOnLoad(gameObject);
        Constants.eventRegistrationString = "SplashStart";
        GAManager.Instance.LogDesignEvent(Constants.eventRegistrationString);
        AdManager.ShowPHContent("game_launch");
        MoPubAndroid.reportApplicationOpen();
        AdManager.initTapJoy();
        StartCoroutine(LoginPlayServices());
    }
    AsyncOperation async;
    /// <summary>
    /// Storing the AsyncOperation lets Update display its progress on LoadingText.
    /// </summary>
    void loadGameplayScene()
    {
        async = Application.LoadLevelAsync("Menus");
    }
    void loadGameplayScenDirect()
    {
        Constants.eventRegistrationString = "SplashStart:PlayButton:LevelScreen:Level" + PreferenceManager.getLevelNumber().ToString();
        GAManager.Instance.LogDesignEvent(Constants.eventRegistrationString);
        async = Application.LoadLevelAsync("Level1");
    }

    public TextMesh LoadingText;

    HudScript hud;
    GameObject Pause;
    /// <summary>
    /// Waits 3 seconds of scaled time before signing in, then only authenticates if the local user
    /// is not already signed in; on success it records HasLogIn and requests the achievements list.
    /// </summary>
    IEnumerator LoginPlayServices()
    {


        yield return new WaitForSeconds(3);

        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(success =>
            {

                if (success)
                {
                    Debug.Log("Log In successfull with google play games");
                    PreferenceManager.HasLogIn = true;
                    Social.LoadAchievements(OnLoadAC);
                }
                else
                {

                    Debug.Log("Failed to sign in with Google Play Games.");
                }

            });
        }


    }

    public void OnLoadAC(IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }

    /// <summary>
    /// Before INIT_TIME seconds nothing happens. After that, the first event only sets doneInit.
    /// Each later resume (pauseStatus false) shows the game_resume ad and, during gameplay, opens
    /// the HUD pause panel.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (Time.realtimeSinceStartup < INIT_TIME)
        {
            return;
        }

        if (!doneInit)
        {
            doneInit = true;
        }
        else
        {
            if (!pauseStatus)
            {
                shownOnce = true;
                AdManager.ShowPHContent("game_resume");

                if (Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY)
                {

                    hud = Constants.getHud();

                    Pause = hud.pausePanel;

                    // The panel is opened only when it exists, the tutorial preference is true and
                    // the game is not already stopped (timeScale not zero), so an already paused
                    // game is left as is.
                    if (Pause != null && PreferenceManager.getGameTutorialShowin() && Time.timeScale != 0.0f)
                    {
                        hud.onBackPause();
                        Pause.SetActive(true);
                        Debug.Log("PauseName" + Pause.name);
                    }
                    else
                    {
                        Debug.Log("No Pause");
                    }

                }
            }
        }
    }

    /// <summary>
    /// Progress is shown as a whole percentage, so async.progress 0.456 becomes "45 %".
    /// </summary>
    void Update()
    {
        if (LoadingText != null && async != null)
        {
            LoadingText.text = string.Format("{0} %", (int)(async.progress * 100));
        }


        // Space is treated the same as Escape, which is the Android back key.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
        {
            Debug.LogError("Back Pressed");
            Debug.Log("Current Scene" + Constants.Current_Scene);
            // Outside gameplay the TopBar object, when present, is looked up again on each press,
            // since it may belong to a newly loaded scene; branches below use topbar without a
            // null check.
            if (Constants.Current_Scene != Constants.Android_Scene.GAMEPLAY && Methods.findGameObject("TopBar") != null)
            {
                topbar = Methods.findGameObject("TopBar").GetComponent<TopBarScript>();
            }

            // A one-time display, an open new-unit dialogue during gameplay or the loading scene
            // all swallow the back press before the scene switch.
            if (Constants.isOneTimeShowing)
                return;

            if (Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY && Constants.getHud().newUnitDialogue.activeSelf)
                return;

            if (Constants.Current_Scene == Constants.Android_Scene.LOADING)
                return;



            switch (Constants.Current_Scene)
            {
                case Constants.Android_Scene.SPLASH:
                    break;

                // Back on the main menu closes the application.
                case Constants.Android_Scene.MENU:
                    Application.Quit();
                    break;

                // The two menu objects are looked up only while one of them is missing; when
                // MainMenu is found, level select is hidden, the menu shown and Current_Scene set
                // back to MENU.
                case Constants.Android_Scene.LEVELSELECT:
                    if (levelSelect == null || mainMenu == null)
                    {
                        mainMenu = Methods.findGameObject("MainMenu");
                        levelSelect = Methods.findGameObject("LevelSelect");
                    }

                    if (mainMenu != null)
                    {
                        mainMenu.SetActive(true);
                        levelSelect.SetActive(false);

                        topbar.btnBack.SetActive(false);
                        Constants.Current_Scene = Constants.Android_Scene.MENU;
                    }
                    else if (topbar.levelComplete != null)
                    {
                    }
                    if (mainMenu != null)
                    {
                        mainMenu.gameObject.SetActive(true);
                        levelSelect.SetActive(false);
                        Constants.Current_Scene = Constants.Android_Scene.MENU;
                    }
                    break;

                // When topbar.levelComplete exists, the Menus scene is reloaded, but only once the
                // store tutorial has been shown. Otherwise a shown tutorial just swaps the store
                // panel for the main menu in place, and an unshown one reloads Menus.
                case Constants.Android_Scene.STORE:
                    if (topbar.levelComplete != null)
                    {
                        if (PreferenceManager.getStoreTutorialShown() == true)
                        {
                            Constants.Current_Scene = Constants.Android_Scene.MENU;
                            Constants.isComingFromGamePlay = true;
                            Methods.LoadScene("Menus");
                        }
                    }
                    else
                    {
                        if (PreferenceManager.getStoreTutorialShown() == true)
                        {
                            topbar.Store.gameObject.SetActive(false);
                            topbar.MainMenu.gameObject.SetActive(true);
                            topbar.btnBack.SetActive(false);
                            Constants.Current_Scene = Constants.Android_Scene.MENU;

                        }
                        else
                        {
                            Constants.Current_Scene = Constants.Android_Scene.MENU;
                            Methods.LoadScene("Menus");
                        }

                    }

                    print("3");
                    break;

                // Closing the cash and coins panel restores the scene recorded in
                // Constants.prevScene; the back button is hidden when returning to the menu or
                // splash, or when a level-complete panel is active.
                case Constants.Android_Scene.CASHCOINPANEL:
                    Debug.Log("Cash Panel");
                    if (topbar.MainMenu != null)
                    {
                        Debug.Log("PrevScne" + Constants.prevScene);

                        if (Constants.prevScene == Constants.Android_Scene.MENU || Constants.prevScene == Constants.Android_Scene.SPLASH)
                        {
                            
                            topbar.btnBack.gameObject.SetActive(false);
                        }
                    }
                    if (topbar.levelComplete != null && topbar.levelComplete.activeSelf)
                    {
                        topbar.btnBack.gameObject.SetActive(false);
                    }
                    Constants.Current_Scene = Constants.prevScene;
                    topbar.CashCoinsPanel.SetActive(false);
                    break;

                case Constants.Android_Scene.LOADING:
                    break;

                // Back during gameplay only pauses, and only when not already paused and the
                // tutorial preference is true; it never leaves the level.
                case Constants.Android_Scene.GAMEPLAY:
                    if (!Methods.isPaused() && PreferenceManager.getGameTutorialShowin())
                    {
                        Methods.pauseGame();
                        Constants.getHud().onBackPause();
                    }
                    break;
                // When a MoPub ad is loaded it is shown first, and the return to the menu is
                // delayed by one second through Invoke; either way the back press is logged.
                case Constants.Android_Scene.LEVELFAILCOMPLETE:
                {

                    if (AdManager.isMopubAdLoaded())
                    {
                        AdManager.ShowMopUbAd();
                        Invoke("LevelCompleteFail", 1f);
                    }
                    else
                    {
                        LevelCompleteFail();
                    }
                    
                    GAManager.Instance.LogDesignEvent("LevelCompleteFail:BackPressed");
                }
                    break;
                // Any other scene resets per-level state and resumes time if it was stopped, then
                // loads Menus, marking MENU as current only once the store tutorial has been
                // shown.
                default:
                    if (Time.timeScale == 0)
                    {
                        Constants.isGotHit = false;
                        Constants.IsStoreFirstTime = true;
                        Constants.reset();
                        Methods.resumeGame();
                    }
                    if (PreferenceManager.getStoreTutorialShown() == true)
                    {
                        Constants.Current_Scene = Constants.Android_Scene.MENU;
                    }
                    Methods.LoadScene("Menus");

                    break;




            }
        }
    }

    /// <summary>
    /// Resumes time before leaving if the game was stopped, so Menus does not load with timeScale
    /// zero, and flags the return as coming from gameplay.
    /// </summary>
    private void LevelCompleteFail()
    {
        if (Time.timeScale == 0)
        {
            Constants.isGotHit = false;
            Constants.IsStoreFirstTime = true;
            Constants.reset();
            Methods.resumeGame();
        }
        Constants.isComingFromGamePlay = true;
        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Methods.LoadScene("Menus");
        
    }



    /// <summary>
    /// When set in the inspector, Awake deletes every PlayerPrefs key before anything else runs.
    /// </summary>
    public bool clearpref;
}
