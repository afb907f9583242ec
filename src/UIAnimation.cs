/*
 * Runs the game's menu and in-game UI screens. It plays groups of DOTween animations forward or
 * backward, switches panels owned by PlayManager and by this component, and sets Time.timeScale to
 * pause or resume play. Each transition plays one group out and another in, then records the new
 * screen in screenNum. The sound setting is kept in the SoundActive PlayerPrefs key, and
 * LateUpdate applies it again every frame while also sending Escape presses to the settings, pause
 * or exit screens. The fall, damage, time-out and worker pages share one pattern (labels, an
 * ad-revive button, a pause and a retry step), and adReviveCall later closes or reopens the
 * matching page with the ad result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;
/// <summary>
/// Start reads PlayManager.instance, so that singleton must already be set when this component
/// starts.
/// </summary>
public class UIAnimation : MonoBehaviour
{

    /// <summary>
    /// Awake sets this, so other scripts can reach the component from their own Start. If two such
    /// components exist, the later Awake overwrites the earlier one.
    /// </summary>
    public static UIAnimation instance;
    /// <summary>
    /// Full-screen fade. The map and mode transitions play it forward, and PageToHome plays it
    /// backward.
    /// </summary>
    public DOTweenAnimation FadePanel;
    public DOTweenAnimation FadePanelReverce;
    public DOTweenAnimation[] Store;
    /// <summary>
    /// Main HUD/home group. Nearly every transition plays it backward on leaving and forward on
    /// return. GarageToSettings and GamePause also deactivate its objects.
    /// </summary>
    public DOTweenAnimation[] HomePage;
    public DOTweenAnimation InfoPanel;
    public DOTweenAnimation[] SettingsPage;
    /// <summary>
    /// Backdrop behind the settings, pause and exit menus. It is activated before it plays forward,
    /// because a tween on an inactive object is not visible.
    /// </summary>
    public DOTweenAnimation FadeSettingPanel;
    public DOTweenAnimation[] CityMap;
    public DOTweenAnimation[] JobPage;
    public DOTweenAnimation[] JobCompletePage;
    /// <summary>
    /// Items of the exit menu, shown by Escape in LateUpdate and by ExitOnButton.
    /// </summary>
    public DOTweenAnimation[] ExitMenu;
    /// <summary>
    /// Written by transitions: 0 for home/HUD, 2 for settings or pause, 3 for the city map, 4 for
    /// the job page, 5 for job complete.
    /// </summary>
    public int screenNum = 0;

    bool ExitActive;

    adMobManager GoogleAdCall;//use this to access the other function
    /// <summary>
    /// Turns on Debug.Log tracing in UnlockLevel and SwitchOverSteps.
    /// </summary>
    public bool debugOn;
    [Header("Off Road UI")]
    public Sprite SoundON;
    public Sprite SoundOFF;
    /// <summary>
    /// Shows SoundON or SoundOFF, as chosen by SetSound(bool). It must be assigned, because
    /// SetSound runs from Start and on every LateUpdate.
    /// </summary>
    public Image SoundImage;

    /// <summary>
    /// Toggled by HideOnMap. It is hidden when the city map opens and shown again only on a map
    /// close whose fade has hasOnComplete set.
    /// </summary>
    public GameObject HideFingerOnMap;

    [Header("Off Road UI")]
    public DOTweenAnimation[] ModePage;
    public DOTweenAnimation[] LevelPage;
    public DOTweenAnimation[] FallPage;
    public DOTweenAnimation[] HealthPage;
    public DOTweenAnimation[] TimeOutPage;
    public DOTweenAnimation[] WorkerPage;
    public DOTweenAnimation[] CompletePage;
    public DOTweenAnimation[] FuelNotify;
    public DOTweenAnimation[] FuelEmpty;
    public GameObject ModePanel;
    public GameObject LevelPanel;
    public GameObject FallPanel;
    public GameObject TimeOutPanel;
    public GameObject HealthPanel;
    public GameObject WorkerPanel;
    public GameObject CompletePanel;
    public GameObject FuelEmpty_Panel;


    /// <summary>
    /// SwitchOverSteps switches these sets. Step 0 shows only Step1. Step 1 shows Step2, or Step3
    /// in free mode. Step 2 shows only Step3.
    /// </summary>
    public GameObject[] Step2;
    public GameObject[] Step3;
    public GameObject[] Step1;
    /// <summary>
    /// IAPDone makes every button here non-interactable.
    /// </summary>
    public Button[] IAPHide;

    /// <summary>
    /// Parallel to LevelLock by index. UnlockLevel sets button i and lock i together, so LevelLock
    /// needs at least as many entries as Level.
    /// </summary>
    public Button[] Level;
    public GameObject[] LevelLock;
    public bool UseLock = true;
    /// <summary>
    /// Shows the 1-based level number. SetOffRaodLevel and UnlockLevel test it for null first;
    /// LevelPageOpen does not.
    /// </summary>
    public Text LoadLevelText;

    [Header("Garage Config")]
    public Image PowerBar;
    public Image SuspensionBar;
    public Image GripBar;
    public Image TorqueBar;
    public Text PowerBarText;
    public Text SuspensionBarText;
    public Text GripBarText;
    public Text TorqueBarText;
    [Header("Garage truck animate")]
    public Button Next;
    public Button Prev;

    [Header("Loading")]
    public Image LoadingFill;
    public Text Progress_Text;

    [Header("Exit ads")]
    public bool UseServerAd;
    /// <summary>
    /// Holds the last random pick, from 1 to 5.
    /// </summary>
    public int rang;
    public GameObject BgImg1;
    public GameObject BgImg2;
    public GameObject BgImg3;
    public GameObject BgImg4;
    public GameObject BgImg5;

    [Header("Test Unlock")]
    public bool UnlockAll;

    [Header("Audio Setting")]
    public bool AudioActive = true;

    [Header("Game Over Promt value")]
    public int FallNum;
    public int HealthNum;

    public int TimeNum;
    public int KillNum;
    /// <summary>
    /// Runs before any Start, so instance is ready by the time other scripts start.
    /// </summary>
    void Awake()
    {
        instance = this;      
    }
    void Start()
    {
        this.name = "UIAnimation";
        // These keys are reset to 0 on every scene start, so their values never carry over between
        // scenes.
        PlayerPrefs.SetInt("FallPageSave", 0);
        PlayerPrefs.SetInt("HealthPageSave", 0);
        PlayerPrefs.SetInt("TimeOutPageSave", 0);
        PlayerPrefs.SetInt("WorkerPageSave", 0);
        
        // Resetting the counters makes each scene load begin at the first retry step for every
        // game-over type.
        FallNum = 0;
        HealthNum = 0;
        TimeNum = 0;
        KillNum = 0;

        FadePanel.DOPlayForward();
        // Applies the saved sound choice. A missing key counts as on and is written as 1, so later
        // reads always find it.
        if (PlayerPrefs.HasKey("SoundActive")){
            if(PlayerPrefs.GetInt("SoundActive") == 1){
                SetSound(true);
                AudioActive = true;
            
            }else{
                AudioActive = false;
                SetSound(false);
            }
        }else{
            PlayerPrefs.SetInt("SoundActive", 1);
            SetSound(true);
        }

        // The four named scenes all take the same path. Any other scene starts without the home
        // animation.
        if (SceneManager.GetActiveScene().name == "PlayTwo"){
            HomeToPage();
        }else if (SceneManager.GetActiveScene().name == "PlayOne"){
            HomeToPage();
        }else if (SceneManager.GetActiveScene().name == "garage"){
            HomeToPage();
        }else if (SceneManager.GetActiveScene().name == "Home"){
            HomeToPage();
        }

        // Relabels the pause panel by Text index. GetComponentsInChildren skips inactive objects
        // by default, so at least seven active Text children must be found, in hierarchy order;
        // fewer throws IndexOutOfRangeException.
        var allText = PlayManager.instance.PausePanel.GetComponentsInChildren<Text>();

		allText[0].text = "暂停";
		allText[1].text = "虚拟按钮";
		allText[2].text = "重力感应";
		allText[3].text = "方向盘";
		allText[4].text = "主界面";
		allText[5].text = "重来";
		allText[6].text = "继续";

    }

    /// <summary>
    /// Applies the sound pref again every frame, so a value written to SoundActive anywhere takes
    /// effect by the end of that frame. After that it handles Escape.
    /// </summary>
    void LateUpdate()
    {
        if (PlayerPrefs.HasKey("SoundActive")){
            if (PlayerPrefs.GetInt("SoundActive") == 1){
                SetSound(true);
                AudioActive = true;
            }else{
                SetSound(false);
                AudioActive = false;
            }
        }else {
            PlayerPrefs.SetInt("SoundActive", 1);
            SetSound(true);
        }

        // Escape is ignored while the exit panel is showing.
        if (!PlayManager.instance.ExitPanel.activeInHierarchy){
            // GetKeyDown is true only on the frame the key goes down, so a held key acts once.
            if (Input.GetKeyDown(KeyCode.Escape)){
                // In PlayTwo with settings closed, Escape opens settings. Execution then
                // continues, so the PlayTwo pause branch and the exit menu below can also run on
                // the same press.
                if (SceneManager.GetActiveScene().name == "PlayTwo" && 
                    !PlayManager.instance.SettingPanel.activeInHierarchy){

                    DoReset();
                    GarageToSettings();

                }
                // PlayOne opens the same settings pause. In any other scene with the home garage
                // object active, only the native exit ad is requested, and the method returns
                // before the exit menu.
                if (SceneManager.GetActiveScene().name == "PlayOne"){
                    if(!PlayManager.instance.SettingPanel.activeInHierarchy){
                        DoReset();
                        GarageToSettings();
                    }
                }else if(PlayManager.instance.HomeGarage.activeInHierarchy){
                   
                    // Calls a static ShowAd method on the Android activity class through JNI. The
                    // string argument is the placement tag, and the using block disposes the
                    // AndroidJavaClass.
                    using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
                    {
                        aj.CallStatic("ShowAd", "exit");
                    }
                    
                    return;
                }
                if (SceneManager.GetActiveScene().name == "PlayTwo" && 
                    !PlayManager.instance.PausePanel.activeInHierarchy){

                    GamePause();
                }


                // Shows the backdrop, then activates and plays every exit menu item, in the same
                // steps ExitOnButton uses.
                FadeSettingPanel.gameObject.SetActive(true);
                FadeSettingPanel.DOPlayForward();

                foreach (DOTweenAnimation t in ExitMenu){
                    if (!t.gameObject.activeInHierarchy){
                        t.gameObject.SetActive(true);
                    }
                    t.DOPlayForward();
                }
                
                // hasOnComplete is a setting on the animation component, read at once after the
                // tween starts; it does not mean the fade has finished. When it is set in PlayOne,
                // time freezes here.
                if (FadeSettingPanel.hasOnComplete){
                    if (SceneManager.GetActiveScene().name == "PlayOne"){
                        Time.timeScale = 0;
                        Debug.Log("unknown read");
                    }
                }
                return;
            }
        }

    }

    /// <summary>
    /// Exit button handler. It may pick a random exit background, requests the exit ad, and then
    /// opens the exit menu.
    /// </summary>
    public void ExitOnButton()
    {
        if (UseServerAd)
        {
            // Random.Range with int arguments leaves out the upper bound, so rang is 1 to 5 and
            // exactly one background ends up active. For example, rang 3 shows BgImg3 and hides
            // the other four.
            rang = Random.Range(1,6);
            print("rang" + rang);
            if (rang == 1)
            {
                BgImg1.SetActive(true);
                BgImg2.SetActive(false);
                BgImg3.SetActive(false);
                BgImg4.SetActive(false);
                BgImg5.SetActive(false);
            }

            if (rang == 2)
            {
                BgImg2.SetActive(true);
                BgImg1.SetActive(false);
                BgImg3.SetActive(false);
                BgImg4.SetActive(false);
                BgImg5.SetActive(false);
            }

            if (rang == 3)
            {
                BgImg3.SetActive(true);
                BgImg1.SetActive(false);
                BgImg2.SetActive(false);
                BgImg4.SetActive(false);
                BgImg5.SetActive(false);

            }

            if (rang == 4)
            {
                BgImg4.SetActive(true);
                BgImg1.SetActive(false);
                BgImg3.SetActive(false);
                BgImg2.SetActive(false);
                BgImg5.SetActive(false);

            }

            if (rang == 5)
            {
                BgImg5.SetActive(true);
                BgImg1.SetActive(false);
                BgImg2.SetActive(false);
                BgImg4.SetActive(false);
                BgImg3.SetActive(false);

            }


        }

        // In both scene branches, the exit ad is requested only while the exit panel is inactive.
        if (SceneManager.GetActiveScene().name == "Home")
        {
            if (!PlayManager.instance.ExitPanel.activeInHierarchy){

                using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
                {
                    aj.CallStatic("ShowAd", "exit");
                }
            }
        }
        else
        {
            if (!PlayManager.instance.ExitPanel.activeInHierarchy){

                using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
                {
                    aj.CallStatic("ShowAd", "exit");
                }
            }
        }
        
        // Same steps as the Escape path: show the backdrop, activate and play every exit item, and
        // freeze time in PlayOne when the backdrop's hasOnComplete is set.
        FadeSettingPanel.gameObject.SetActive(true);
        FadeSettingPanel.DOPlayForward();

        foreach (DOTweenAnimation t in ExitMenu)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                t.gameObject.SetActive(true);
            }
            t.DOPlayForward();
        }


        if (FadeSettingPanel.hasOnComplete)
        {
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                Time.timeScale = 0;
                Debug.Log("unknown read");
            }

        }
    }
    /// <summary>
    /// Sets PlayManager panel state 25 and rewinds six groups with DORestart, which replays each
    /// one from its start. The exit menu, mode and off-road groups are left as they are.
    /// </summary>
    public void DoReset()
    {
        PlayManager.instance.PanelSettings(25);
        foreach (DOTweenAnimation t in HomePage){
            t.DORestart();
        }
        
        foreach (DOTweenAnimation t in Store){
            t.DORestart();
        }
        
        foreach (DOTweenAnimation t in SettingsPage)
        {
            t.DORestart();
        }

        foreach (DOTweenAnimation t in CityMap){
            t.DORestart();
        }

        foreach (DOTweenAnimation t in JobPage){
            t.DORestart();
        }

        foreach (DOTweenAnimation t in JobCompletePage){
            t.DORestart();
        }
    }

    public void GarageToStore(){
    }
    /// <summary>
    /// DoReset sets panel state 25, and the scene-specific call further down replaces it: 0 in
    /// garage, 16 in Home, 1 in PlayOne.
    /// </summary>
    public void StoreToGarage(){
        DoReset();

        PlayManager.instance.PanelSettings(25);

        // The store group plays forward only in garage, Home or PlayOne. In other scenes it stays
        // rewound.
        foreach (DOTweenAnimation t in Store)
        {
            if (SceneManager.GetActiveScene().name == "garage"){
                t.DOPlayForward();
            }
            if (SceneManager.GetActiveScene().name == "Home"){
                t.DOPlayForward();
            }
            if (SceneManager.GetActiveScene().name == "PlayOne"){
                t.DOPlayForward();
            }
        }
        // The backdrop fades out. It is switched off right away only if its hasOnComplete is set.
        FadeSettingPanel.DOPlayBackwards();
        if (FadeSettingPanel.hasOnComplete){
            FadeSettingPanel.gameObject.SetActive(false);
        }

        if (SceneManager.GetActiveScene().name == "garage"){
            PlayManager.instance.PanelSettings(0);
        }else if (SceneManager.GetActiveScene().name == "Home"){
            PlayManager.instance.PanelSettings(16);
        }else if (SceneManager.GetActiveScene().name == "PlayOne"){
            PlayManager.instance.PanelSettings(1);
        }

        foreach (DOTweenAnimation t in HomePage)
        {
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            t.DOPlayForward();
            
        }
        screenNum = 0;

    }

    /// <summary>
    /// DORestart followed by DOPlayForward makes the home group run from its start on every call,
    /// whatever state it was in.
    /// </summary>
    public void HomeToPage()
    {
        screenNum = 0;
        foreach (DOTweenAnimation t in HomePage){
            t.DORestart();
            t.DOPlayForward();
        }
    }
    /// <summary>
    /// Rewinds all groups, then plays home out and fades the fade panel backward. The panel is
    /// switched off at once when its hasOnComplete is set.
    /// </summary>
    public void PageToHome()
    {
        DoReset();
        foreach (DOTweenAnimation t in HomePage){
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            t.DOPlayBackwards();
        }
        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayBackwards();
        if (FadePanel.hasOnComplete){
            FadePanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates PlayManager's info panel if needed, then plays this component's info tween
    /// forward.
    /// </summary>
    public void InfoActive()
    {
        if (!PlayManager.instance.InfoPanel.activeInHierarchy){
            PlayManager.instance.InfoPanel.SetActive(true);
        }
        InfoPanel.DOPlayForward();
        if (InfoPanel.hasOnComplete){
            if (!PlayManager.instance.InfoPanel.activeInHierarchy) {
                PlayManager.instance.InfoPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens settings as a pause. In PlayOne it shows the pause panel and hides the minimap.
    /// It ends with the time scale at 0, whatever it was beforehand.
    /// </summary>
    public void GarageToSettings(){
        // DoReset rewinds every page group first, so settings always animate in from their start.
        DoReset();
        PlayManager.instance.PauseGame = true;
        // Home objects are deactivated before they play backward, so the HUD disappears at once.
        foreach (DOTweenAnimation t in HomePage){
            if (t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(false);
            }
            t.DOPlayBackwards();
        }
        FadeSettingPanel.gameObject.SetActive(true);
        FadeSettingPanel.DOPlayForward();
        // Only when the settings panel was closed does PlayOne also show the pause panel and call
        // miniMapActive(true), which hides the minimap.
        if (!PlayManager.instance.SettingPanel.activeInHierarchy) {
            PlayManager.instance.SettingPanel.SetActive(true);
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                PlayManager.instance.PausePanel.SetActive(true);
                miniMapActive(true);
            }
        }
        foreach (DOTweenAnimation t in SettingsPage){
            t.DOPlayForward();
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            // In PlayOne, any settings tween with hasOnComplete set hides the minimap and freezes
            // time as soon as the loop reaches it.
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                if (t.hasOnComplete) {
                    Debug.Log("Done Pause");
                    Time.timeScale = 0;
                    PlayManager.instance.MiniMap.SetActive(false);
                }
            }

        }

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PlayManager.instance.SettingBack.SetActive(false);
        }

        

        screenNum = 2;
        Time.timeScale = 0;
    }
    /// <summary>
    /// Reverses GarageToSettings: clears PauseGame and sets time scale to 1 before the tweens run
    /// backward.
    /// </summary>
    public void SettingsToGarage(){
        PlayManager.instance.PauseGame = false;
        Time.timeScale = 1;
        foreach (DOTweenAnimation t in SettingsPage){
            t.DOPlayBackwards();
           
        }
        FadeSettingPanel.DOPlayBackwards();

        // In PlayOne the backdrop is hidden at once, and miniMapActive(false) shows the minimap
        // again.
        if (SceneManager.GetActiveScene().name == "PlayOne") {
            FadeSettingPanel.gameObject.SetActive(false);
            miniMapActive(false);
        }

        if (FadeSettingPanel.hasOnComplete){
            FadeSettingPanel.gameObject.SetActive(false);
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                PlayManager.instance.PausePanel.SetActive(false);
            }
        }
        // Home objects hidden by the settings screen are reactivated before they play forward.
        foreach (DOTweenAnimation t in HomePage){
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            t.DOPlayForward();
        }
        screenNum = 0;

    }


    /// <summary>
    /// Opens the city map. It writes city names into the first four active Text children by index,
    /// so at least four must exist. It then hides the map finger, plays home out, fades, and plays
    /// the map group in.
    /// </summary>
    public void GarageToCityMap(){

        PlayManager.instance.CityMapPanel.SetActive(true);
       var cityTexts = PlayManager.instance.CityMapPanel.GetComponentsInChildren<Text>();
		cityTexts[0].text = "里加,拉脱维亚";
		cityTexts[1].text = "布达佩斯,匈牙利";
		cityTexts[2].text = "明斯特,德国";
		cityTexts[3].text = "里斯本,葡萄牙";
        HideOnMap(false);
        foreach (DOTweenAnimation t in HomePage){
            t.DOPlayBackwards();
        }
        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();
        if (FadePanel.hasOnComplete){
            FadePanel.gameObject.SetActive(false);
        }

        foreach (DOTweenAnimation t in CityMap){
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            t.DOPlayForward();
        }
        screenNum = 3;
    }
   
    /// <summary>
    /// Closes the map back to the store group instead of home, and leaves screenNum unchanged.
    /// CityMapToGarage returns to home.
    /// </summary>
    public void MapToGarage(){
        foreach (DOTweenAnimation t in CityMap){
            t.DOPlayBackwards();
        }
        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();
        if (FadePanel.hasOnComplete){
            FadePanel.gameObject.SetActive(false);
            PlayManager.instance.CityMapPanel.SetActive(false);
            HideOnMap(true);
        }
        foreach (DOTweenAnimation t in Store){
            t.DOPlayForward();
        }
    }
    /// <summary>
    /// Closes the map and returns to the home group, setting screenNum to 0.
    /// </summary>
    public void CityMapToGarage(){
        foreach (DOTweenAnimation t in CityMap){
            t.DOPlayBackwards();
        }
        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();
        if (FadePanel.hasOnComplete){
            FadePanel.gameObject.SetActive(false);
            HideOnMap(true);
            PlayManager.instance.CityMapPanel.SetActive(false);
        }
        foreach (DOTweenAnimation t in HomePage){
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            t.DOPlayForward();
        }
        screenNum = 0;
    }


    /// <summary>
    /// Swaps home for the job page. JobPage[0] is read, so the job group must not be empty.
    /// </summary>
    public void GameToJobPage(){
        foreach (DOTweenAnimation t in HomePage)
        {
            t.DOPlayBackwards();
        }
        PlayManager.instance.JobPanel.SetActive(true);
        foreach (DOTweenAnimation t in JobPage){
            t.DOPlayForward();
        }
        if (JobPage[0].hasOnComplete){
            PlayManager.instance.JobPanel.SetActive(false);
        }
        screenNum = 4;

    }

    /// <summary>
    /// Restores steering only when the ControlsSet pref is 1. A missing key reads as 0, which
    /// leaves steering as it is.
    /// </summary>
    public void JobPageToGame(){
        if(PlayerPrefs.GetInt("ControlsSet") == 1){
            PlayManager.instance.SteeringGet = true;
        
        }
        foreach (DOTweenAnimation t in JobPage){
            t.DOPlayBackwards();
        }
        PlayManager.instance.JobPanel.SetActive(false);
        PlayManager.instance.PlayPanel.SetActive(true);
        PlayManager.instance.MinMapObj.SetActive(true);
        foreach (DOTweenAnimation t in HomePage){
            t.DOPlayForward();
        }
        screenNum = 0;
    }
    /// <summary>
    /// Turns steering input off while the job-complete screen shows. CompleteToGame turns it on
    /// again when ControlsSet is 1.
    /// </summary>
    public void CompleteJob(){
        PlayManager.instance.SteeringGet = false;
        PlayManager.instance.CompletePanel.SetActive(true);
        foreach (DOTweenAnimation t in JobCompletePage){
            t.DOPlayForward();
        }

        foreach (DOTweenAnimation h in HomePage){
            h.DOPlayBackwards();
            
        }

        screenNum = 5;
    }
    /// <summary>
    /// Closes the complete page. Unlike JobPageToGame, it activates every home object before
    /// playing it.
    /// </summary>
    public void CompleteToGame(){
        if (PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            PlayManager.instance.SteeringGet = true;

        }
        PlayManager.instance.CompletePanel.SetActive(false);
        foreach (DOTweenAnimation t in JobCompletePage){
            t.DOPlayBackwards();
        }
        PlayManager.instance.PlayPanel.SetActive(true);
        PlayManager.instance.MinMapObj.SetActive(true);
        foreach (DOTweenAnimation t in HomePage){
            t.gameObject.SetActive(true);
            t.DOPlayForward();
        }
        screenNum = 0;
    }

    /// <summary>
    /// Works in reverse of its argument: true hides the minimap and false shows it.
    /// GarageToSettings passes true on pause, and SettingsToGarage passes false on resume.
    /// </summary>
    public void miniMapActive(bool Active){
        if (Active) {
            PlayManager.instance.MiniMap.SetActive(false);
        }else{
            PlayManager.instance.MiniMap.SetActive(true);
        }
    }

    /// <summary>
    /// Switches time between 0 and 1. Any nonzero scale, such as 0.5, becomes 0.
    /// </summary>
    public void OnCompletePause()
    {
        if (Time.timeScale == 0){
            Time.timeScale = 1;
        }else{
            Time.timeScale = 0;
        }
    }
    /// <summary>
    /// Requests a page ad with the mode-selection tag, then swaps the home group for the mode page.
    /// The fade panel is activated but not played here.
    /// </summary>
    public void GarageToMode(){

        //for Ad
        using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
        {
            aj.CallStatic("ShowPageAd", "show_mode");
        }

        foreach (DOTweenAnimation t in HomePage){
            t.DOPlayBackwards();
        }
        FadePanel.gameObject.SetActive(true);
        if (FadePanel.hasOnComplete){
            FadePanel.gameObject.SetActive(false);
        }
        // Sets the title through the first active Text child of the mode panel.
        ModePanel.GetComponentsInChildren<Text>()[0].text = "选择模式";
        ModePanel.SetActive(true);
        foreach (DOTweenAnimation t in ModePage){
            t.DOPlayForward();
        }
    }
    /// <summary>
    /// Hides the mode panel at once. The backward tweens run on objects that are already inactive.
    /// </summary>
    public void ModeToGarage(){

        foreach (DOTweenAnimation t in ModePage){
            t.DOPlayBackwards();
        }
        ModePanel.SetActive(false);
        foreach (DOTweenAnimation t in HomePage){
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            t.DOPlayForward();
        }
        screenNum = 0;
    }

    /// <summary>
    /// Goes straight from mode to map, with the same city labels as GarageToCityMap and no fade.
    /// </summary>
    public void ModeToMap(){
        foreach (DOTweenAnimation t in ModePage){
            t.DOPlayBackwards();
        }
        ModePanel.SetActive(false);
        PlayManager.instance.CityMapPanel.SetActive(true);
        var cityTexts = PlayManager.instance.CityMapPanel.GetComponentsInChildren<Text>();
		cityTexts[0].text = "里加,拉脱维亚";
		cityTexts[1].text = "布达佩斯,匈牙利";
		cityTexts[2].text = "明斯特,德国";
		cityTexts[3].text = "里斯本,葡萄牙";
        HideOnMap(false);
        foreach (DOTweenAnimation t in CityMap){
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
            t.DOPlayForward();
        }
        screenNum = 3;
    }
    /// <summary>
    /// Returns from the map to the mode page. The map panel and finger are reset only when the
    /// fade's hasOnComplete is set.
    /// </summary>
    public void CityMapToMode(){
        foreach (DOTweenAnimation t in CityMap){
            t.DOPlayBackwards();
        }
        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();
        if (FadePanel.hasOnComplete){
            FadePanel.gameObject.SetActive(false);
            PlayManager.instance.CityMapPanel.SetActive(false);
            HideOnMap(true);
        }
        ModePanel.GetComponentsInChildren<Text>()[0].text = "选择模式";
        ModePanel.SetActive(true);
        foreach (DOTweenAnimation t in ModePage){
            t.DOPlayForward();
        }
    }

    /// <summary>
    /// Toggle for a sound button. A missing key turns sound on. A stored 1 turns it off. Any other
    /// stored value turns it on.
    /// </summary>
    public void SetSound(){
        if (!PlayerPrefs.HasKey("SoundActive")){
            PlayerPrefs.SetInt("SoundActive", 1);
            SetSound(true);
            return;
        }else{
            if (PlayerPrefs.GetInt("SoundActive") == 1){
                SetSound(false);
                return;
            }else{
                SetSound(true);
                return;
            }
        }
    }
    /// <summary>
    /// AudioListener.volume is global, so 0 mutes every audio source. The choice is saved as 1 or
    /// 0, and the button sprite is swapped to match.
    /// </summary>
    public void SetSound(bool Active){

        if (Active){
            AudioListener.volume = 1;// 把所有声音打开  
        }else{
            AudioListener.volume = 0;// 把所有声音关闭  
        }
        if (Active){
            PlayerPrefs.SetInt("SoundActive", 1);
            SoundImage.sprite = SoundON;
            return;
        }else{
            PlayerPrefs.SetInt("SoundActive", 0);
            SoundImage.sprite = SoundOFF;
            return;
        }
    }


    /// <summary>
    /// Full pause, used by Escape in PlayTwo. It hides home, shows the backdrop, pause panel and
    /// settings group, freezes time, then requests a pause ad.
    /// </summary>
    public void GamePause(){
        DoReset();
        PlayManager.instance.PausePanel.SetActive(true);

        PlayManager.instance.PauseGame = true;
        foreach (DOTweenAnimation t in HomePage){
            if (t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(false);
            }
            t.DOPlayBackwards();
        }
        FadeSettingPanel.gameObject.SetActive(true);
        FadeSettingPanel.DOPlayForward();
        if (!PlayManager.instance.PausePanel.activeInHierarchy){
            PlayManager.instance.PausePanel.SetActive(true);
        }
        foreach (DOTweenAnimation t in SettingsPage)  {
            t.DOPlayForward();
            if (!t.gameObject.activeInHierarchy){
                t.gameObject.SetActive(true);
            }
        }
        screenNum = 2;
       
        // Time is frozen only after the pause tweens have been started.
        Time.timeScale = 0;

        using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
        {
            aj.CallStatic("ShowAd", "s_ad_pause");
        }
       
    }
    /// <summary>
    /// Resumes through PlayManager.ExitToGame, sets time scale to 1, and swaps the pause panel for
    /// the play panel.
    /// </summary>
    public void GameContinue()
    {
        PlayManager.instance.ExitToGame();
        Time.timeScale = 1;
        PlayManager.instance.PausePanel.SetActive(false);
        PlayManager.instance.PlayPanel.SetActive(true);
    }
    /// <summary>
    /// Passes the steering-wheel choice straight to PlayManager's controls.
    /// </summary>
    public void SteeringActive(bool Active){
        PlayManager.instance.Controls.steeringWheelControl = Active;
    }



    /// <summary>
    /// Saves the chosen 0-based level in Levelnum before loading through PlayManager.SceneFour, so
    /// the loaded scene can read it. The label shows num+1, so num 0 shows level 1.
    /// </summary>
    public void SetOffRaodLevel(int num){
        PlayerPrefs.SetInt("Levelnum", num);
        if (LoadLevelText){
            LoadLevelText.text = "关卡 " + (PlayerPrefs.GetInt("Levelnum") + 1).ToString();
        }
        PlayManager.instance.SceneFour();
    }
   
  
    /// <summary>
    /// Level i is unlocked when i &lt;= UnlockNum. With UnlockNum 2 and five buttons, levels 0 to 2
    /// can be clicked and levels 3 and 4 show their locks. A missing key reads as 0, so only the
    /// first level opens.
    /// </summary>
    public void UnlockLevel(){

        int last = PlayerPrefs.GetInt("UnlockNum");
        if (LoadLevelText){
            LoadLevelText.text = "关卡 " + (PlayerPrefs.GetInt("Levelnum") + 1).ToString();
        }

        if (debugOn) {
            Debug.Log("lock mathod call" + PlayerPrefs.GetInt("Levelnum") + " Variable val = " + last);
        }
        for (int i = 0; i < Level.Length; i++)
        {
            if (debugOn){
                Debug.Log(i);
            }
            if (i <= last)
            {

                Level[i].interactable = true;
                LevelLock[i].SetActive(false);
            }
            else
            {
                Level[i].interactable = false;
                LevelLock[i].SetActive(true);
            }
            // Either the UnlockAllLevel pref set to 1 or the UnlockAll flag overrides the lock
            // that was just chosen for this button.
            if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
            {
                Level[i].interactable = true;
                LevelLock[i].SetActive(false);
            }
            if (UnlockAll){
                Level[i].interactable = true;
                LevelLock[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// UnlockLevel runs on both open and close, so the locks always reflect the latest saved
    /// progress.
    /// </summary>
    public void LevelPageOpen(bool Active){

        LevelPanel.GetComponentsInChildren<Text>()[0].text = "选择关卡";
        LevelPanel.SetActive(Active);
        UnlockLevel();
        if (Active){
            LoadLevelText.gameObject.SetActive(true);
            foreach (DOTweenAnimation t in LevelPage){
                t.DOPlayForward();
            }
        }else{
            // On close, the level label stays visible in every scene except Home.
            if (SceneManager.GetActiveScene().name == "Home")
            {
                LoadLevelText.gameObject.SetActive(false);
            }
            foreach (DOTweenAnimation t in LevelPage){
                t.DOPlayBackwards();
            }
        }
       
    }



    /// <summary>
    /// Opening (true) pauses. Closing (false) retries the level through OffroadManager and resumes.
    /// Both ways it refreshes the labels, wires the revive button again, and ends with
    /// FuelNotifyPageOpen, which sets time scale once more.
    /// </summary>
    public void FallPageOpen(bool Active){

        FallPanel.GetComponentsInChildren<Text>()[0].text = "坠入山谷";
        FallPanel.GetComponentsInChildren<Text>()[2].text = "好的";
        // Clearing runtime listeners first keeps it to one ad request per click. Without this,
        // each opening would add another listener. Listeners set in the inspector are not removed.
        FallPanel.GetComponentsInChildren<Button>(true)[2].onClick.RemoveAllListeners();

        // The third Button found, counting inactive ones, is the revive button. Its click requests
        // the s_ad_fall ad, whose result comes back through adReviveCall.
        FallPanel.GetComponentsInChildren<Button>(true)[2].onClick.AddListener(delegate () 
        {
            using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
            {
                aj.CallStatic("ShowAd", "s_ad_fall");
            }
        });

        // PlayManager.ifAdShow chooses between a revive offer with the button shown and a plain
        // warning with the button hidden.
        if (PlayManager.ifAdShow){
            FallPanel.GetComponentsInChildren<Text>()[1].text = "免费复活";

            FallPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(true);
        }
        else{
            FallPanel.GetComponentsInChildren<Text>()[1].text = "小心驾驶，山谷下不是您的目的地";
            FallPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(false);

        }
        FallPanel.SetActive(Active);
        if (Active){
            Time.timeScale = 0;
            foreach (DOTweenAnimation t in HomePage){
                t.DOPlayBackwards();
            }
        }else{
            OffroadManager.Instance.RetryLevel(true);
            Time.timeScale = 1;
            foreach (DOTweenAnimation t in HomePage){
                t.DOPlayForward();
            }
      
        }
      
        // The first fall (FallNum 0) shows Step1 and, outside free mode, sets FallNum to 1. A
        // later opening shows the second step through SwitchOverSteps(1). In free mode FallNum
        // stays 0, so every fall shows Step1.
        if (FallNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                FallNum = 1;
            }
            SwitchOverSteps(0);

        }else if (FallNum == 1 && Active){
            SwitchOverSteps(1);
        }
        

        // Also runs on close. It sets time scale and the home group to match Active, and restarts
        // the fuel notice.
        FuelNotifyPageOpen(Active);
    }


    /// <summary>
    /// Shows or hides the complete panel and its group, freezing time while it is shown.
    /// </summary>
    public void CompletePageOpen(bool Active){
        CompletePanel.SetActive(Active);
        if (Active){
            Time.timeScale = 0;
            foreach (DOTweenAnimation t in CompletePage){
                t.DOPlayForward();
            }
        }
        else{
            Time.timeScale = 1;
            foreach (DOTweenAnimation t in CompletePage){
                t.DOPlayBackwards();
            }
        }

    }

    /// <summary>
    /// Lighter pause overload. It sets time scale from Active, toggles the pause panel with the
    /// settings group through DoAnimateUI, and requests an ad on every call, including resume.
    /// </summary>
    public void GamePause(bool Active){
        if (Active){
            Time.timeScale = 0;
        }else{
            Time.timeScale = 1;
        }

        DoAnimateUI(Active, PlayManager.instance.PausePanel, SettingsPage);

        using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
        {
            aj.CallStatic("ShowAd", "s_ad_pause1");
        }
    }

    /// <summary>
    /// Same flow as FallPageOpen with the s_ad_health tag. Closing does not call RetryLevel; it
    /// refills goods damage instead.
    /// </summary>
    public void HealthPageOpen(bool Active){



        HealthPanel.GetComponentsInChildren<Text>()[0].text = "车辆受损";
        HealthPanel.GetComponentsInChildren<Text>()[2].text = "好的";
        HealthPanel.GetComponentsInChildren<Button>(true)[2].onClick.RemoveAllListeners();

        HealthPanel.GetComponentsInChildren<Button>(true)[2].onClick.AddListener(delegate ()
        {
            using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
            {
                aj.CallStatic("ShowAd", "s_ad_health");
            }
        });
        
        if (PlayManager.ifAdShow)
        {
            HealthPanel.GetComponentsInChildren<Text>()[1].text = "免费复活";
            HealthPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(true);
            
        }
        else
        {
            HealthPanel.GetComponentsInChildren<Text>()[1].text = "小心驾驶，保证车辆和货物的安全";
            HealthPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(false);

        }

        if (Active){
            Time.timeScale = 0;
            foreach (DOTweenAnimation t in HomePage){
                t.DORestart();
                t.DOPlayBackwards();
            }
        }
        else
        {
            // A revive sets the goods damage slider to half its maximum. With maxValue 100, it
            // becomes 50.
            PlayManager.instance.GoodsDamageSlider.value = PlayManager.instance.GoodsDamageSlider.maxValue / 2;
            foreach (DOTweenAnimation t in HomePage){
                t.DORestart();
                t.DOPlayForward();
            }
            Time.timeScale = 1;
        }
        // HealthNum follows the same counter rule as FallNum.
        if (HealthNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                HealthNum = 1;
            }
            
            SwitchOverSteps(0);
        }
        else if (HealthNum == 1 && Active)
        {
            SwitchOverSteps(1);
        }
        // DoAnimateUI also sets time scale, so the pause or resume is applied again here.
        DoAnimateUI(Active, HealthPanel, HealthPage);

        FuelNotifyPageOpen(Active);
    }

    /// <summary>
    /// Same flow with the s_ad_timeup tag. Closing only resumes; unlike the fall and worker pages,
    /// it does not call RetryLevel.
    /// </summary>
    public void TimeOutPageOpen(bool Active){

       
        TimeOutPanel.GetComponentsInChildren<Text>()[0].text = "没时间了";
        TimeOutPanel.GetComponentsInChildren<Text>()[2].text = "好的";
        TimeOutPanel.GetComponentsInChildren<Button>(true)[2].onClick.RemoveAllListeners();

        TimeOutPanel.GetComponentsInChildren<Button>(true)[2].onClick.AddListener(delegate ()
        {
            using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
            {
                aj.CallStatic("ShowAd", "s_ad_timeup");
            }
        });
        
        if (PlayManager.ifAdShow)
        {
            TimeOutPanel.GetComponentsInChildren<Text>()[1].text = "免费获得时间";
            TimeOutPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(true);

        }
        else
        {
            TimeOutPanel.GetComponentsInChildren<Text>()[1].text = "未按时把货物送到";
            TimeOutPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(false);

        }

        if (Active){
            Time.timeScale = 0;
            foreach (DOTweenAnimation t in HomePage){
                t.DORestart();
                 t.DOPlayBackwards();
            }
        }else{
            foreach (DOTweenAnimation t in HomePage){
                t.DORestart();
                t.DOPlayForward();
            }
            Time.timeScale = 1;
        }

        // TimeNum follows the same counter rule as FallNum.
        if (TimeNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                TimeNum = 1;
            }
            SwitchOverSteps(0);
        }
        else if (TimeNum == 1 && Active)
        {
            SwitchOverSteps(1);
        }
        DoAnimateUI(Active, TimeOutPanel, TimeOutPage);

        FuelNotifyPageOpen(Active);
    }

    /// <summary>
    /// Same flow with the s_ad_worker tag. Closing retries the level through OffroadManager before
    /// resuming.
    /// </summary>
    public void WorkerPageOpen(bool Active)
    {
        WorkerPanel.GetComponentsInChildren<Text>()[0].text = "撞人了";
        WorkerPanel.GetComponentsInChildren<Text>()[2].text = "好的";
        WorkerPanel.GetComponentsInChildren<Button>(true)[2].onClick.RemoveAllListeners();

        WorkerPanel.GetComponentsInChildren<Button>(true)[2].onClick.AddListener(delegate ()
        {
            using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
            {
                aj.CallStatic("ShowAd", "s_ad_worker");
            }
        });
        
        if (PlayManager.ifAdShow)
        {
            WorkerPanel.GetComponentsInChildren<Text>()[1].text = "免费复活";
            WorkerPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(true);

        }
        else
        {
            WorkerPanel.GetComponentsInChildren<Text>()[1].text = "小心驾驶，您撞倒了一位工人";
            WorkerPanel.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(false);

        }

        if (Active) {
            Time.timeScale = 0;
            foreach (DOTweenAnimation t in HomePage)
            {
                t.DORestart();
                t.DOPlayBackwards();
            }
        }
        else{
            OffroadManager.Instance.RetryLevel(true);
            foreach (DOTweenAnimation t in HomePage)
            {
                t.DORestart();
                t.DOPlayForward();
            }
            Time.timeScale = 1;
        }
        // KillNum is this page's counter and follows the same rule as FallNum.
        if (KillNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                KillNum = 1;
            }
            SwitchOverSteps(0);
        }else if (KillNum == 1 && Active){
            SwitchOverSteps(1);
        }

        DoAnimateUI(Active, WorkerPanel, WorkerPage);

        FuelNotifyPageOpen(Active);
    }

    /// <summary>
    /// Shared tail of the four game-over pages. The FuelNotify tweens restart and play forward on
    /// both open and close.
    /// </summary>
    public void FuelNotifyPageOpen(bool Active){

        if (Active){
            Time.timeScale = 0;
            foreach (DOTweenAnimation t in HomePage){
                t.DORestart();
                t.DOPlayBackwards();
            }
        }else{
            foreach (DOTweenAnimation t in HomePage){
                t.DORestart();
                t.DOPlayForward();
            }
            Time.timeScale = 1;
        }

        foreach (DOTweenAnimation t in FuelNotify)
        {
            t.DORestart();
            t.DOPlayForward();
        }
    }

    /// <summary>
    /// Works for any pair of panel and group. Time scale follows Active, so calling it with false
    /// sets the scale to 1.
    /// </summary>
    public void DoAnimateUI(bool Active, GameObject Panel, DOTweenAnimation[] Objects){
        Panel.SetActive(Active);
        if (Active){
            Time.timeScale = 0;
            for (int t = 0; t < Objects.Length; t++){
                Objects[t].DOPlayForward();
            }
        }else{
            Time.timeScale = 1;
            for (int t = 0; t < Objects.Length; t++)
            {
                Objects[t].DOPlayBackwards();
            }
        }
    }
    /// <summary>
    /// Locks the listed purchase buttons.
    /// </summary>
    public void IAPDone(){
        foreach (Button t in IAPHide){
            t.interactable = false;
        }
    }

    /// <summary>
    /// Shows or hides the map finger object.
    /// </summary>
    public void HideOnMap(bool active){
         HideFingerOnMap.SetActive(active);
    }

    /// <summary>
    /// The four stat labels are found by index, two parent levels above SuspensionBarText.
    /// </summary>
    public void SetVehicleBar(float power, float torque, float grip, float suspension)
    {
        var vehicleStatText = SuspensionBarText.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponentsInChildren<Text>();
		vehicleStatText[0].text = "马力";
		vehicleStatText[1].text = "刹车";
		vehicleStatText[2].text = "减震";
		vehicleStatText[3].text = "加速";

        // Image.fillAmount expects a value from 0 to 1, so the arguments are fractions.
        PowerBar.fillAmount = power;
        TorqueBar.fillAmount = torque;
        GripBar.fillAmount = grip;
        SuspensionBar.fillAmount = suspension;
        PowerBarText.text = power.ToString() + "%";
        TorqueBarText.text = torque.ToString() + "%";
        GripBarText.text = grip.ToString() + "%";
        SuspensionBarText.text = suspension.ToString() + "%";

        // The text was built from the fraction, so 0.55 gives "0.55%". Substring(2) drops the
        // leading "0." and leaves "55%".
        PowerBarText.text = PowerBarText.text.Substring(2);
        TorqueBarText.text = TorqueBarText.text.Substring(2);
        GripBarText.text = GripBarText.text.Substring(2);
        SuspensionBarText.text = SuspensionBarText.text.Substring(2);

        // A car-screen ad is requested each time the stats are shown.
        using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
        {
            aj.CallStatic("ShowAd", "s_ad_car");
        }
    }

    

    /// <summary>
    /// Preset stats for vehicles 0 to 6. For example, num 4 fills power 0.68, torque 0.85, grip
    /// 0.88 and suspension 0.94. Any other num leaves the bars unchanged.
    /// </summary>
    public void VehicleBar(int num){
        if (num == 0){
            SetVehicleBar(0.55f, 0.35f, 0.85f, 0.69f);
        }else if (num == 1){
            SetVehicleBar(0.45f, 0.45f, 0.55f, 0.52f);

        }else if (num == 2){
            SetVehicleBar(0.55f, 0.75f, 0.45f, 0.62f);

        }else if (num == 3){
            SetVehicleBar(0.65f, 0.85f, 0.65f, 0.87f);

        }else if (num == 4){
            SetVehicleBar(0.68f, 0.85f, 0.88f, 0.94f);

        }else if (num == 5){
            SetVehicleBar(0.75f, 0.78f, 0.65f, 0.76f);

        }else if (num == 6){
            SetVehicleBar(0.77f, 0.71f, 0.81f, 0.87f);

        }
    }
    /// <summary>
    /// Copies the saved MyMoney value into PlayManager.Gold and returns it. A missing key gives 0.
    /// </summary>
    public int getMoney()
    {
        PlayManager.instance.Gold = PlayerPrefs.GetInt("MyMoney");
        return PlayManager.instance.Gold;
    }

   
    //retry part
  
    public void SwitchOverSteps(int StepNum){
        // Chooses which set of retry objects is shown: 0 for the first game-over of a type, 1 for
        // a repeat, 2 for Step3 alone.
        if (debugOn){
            Debug.Log(FallNum + " - " + HealthNum + " - " + TimeNum + " - " + KillNum);
        }

        // Step 0 shows only Step1 and returns without touching any labels.
        if (StepNum == 0)
        {
            foreach (GameObject t in Step1){
                t.SetActive(true);
            }

            foreach (GameObject t in Step2){
                t.SetActive(false);
            }

            foreach (GameObject t in Step3){
                t.SetActive(false);
            }

            return;
        }
        else if (StepNum == 1)
        {
            

            foreach (GameObject t in Step1){
                t.SetActive(false);
            }
            // In free mode the second step shows Step3. Otherwise it shows Step2 and also requests
            // the fail page ad.
            if (PlayManager.instance.IsFreeMode)
            {
                foreach (GameObject t in Step3)
                {
                    t.SetActive(true);
                }

                foreach (GameObject t in Step2)
                {
                    t.SetActive(false);
                }

                // Rewrites the failure labels of four panels by Text index, so each panel needs at
                // least four active Text children.
                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[1].text = "车辆已经完全受损";
                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[2].text = "车祸";
                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[3].text = "小心驾驶，保证车辆和货物的安全";

                TimeOutPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                TimeOutPanel.GetComponentsInChildren<Text>()[1].text = "您需要驾驶的更快一点";
                TimeOutPanel.GetComponentsInChildren<Text>()[2].text = "没时间了";
                TimeOutPanel.GetComponentsInChildren<Text>()[3].text = "未按时把货物送到";

                FallPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                FallPanel.GetComponentsInChildren<Text>()[1].text = "您把车开到了山谷里";
                FallPanel.GetComponentsInChildren<Text>()[2].text = "坠入山谷";
                FallPanel.GetComponentsInChildren<Text>()[3].text = "小心驾驶，山谷下不是您的目的地";

                WorkerPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                WorkerPanel.GetComponentsInChildren<Text>()[1].text = "您撞倒了一位工人";
                WorkerPanel.GetComponentsInChildren<Text>()[2].text = "撞人了";
                WorkerPanel.GetComponentsInChildren<Text>()[3].text = "小心驾驶，严禁酒驾";
            }
            else
            {
                foreach (GameObject t in Step2)
                {
                    t.SetActive(true);
                }

                foreach (GameObject t in Step3)
                {
                    t.SetActive(false);
                }

                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[1].text = "车辆已经完全受损";
                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[2].text = "车祸";
                PlayManager.instance.GoodsPanel.GetComponentsInChildren<Text>()[3].text = "小心驾驶，保证车辆和货物的安全";

                TimeOutPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                TimeOutPanel.GetComponentsInChildren<Text>()[1].text = "您需要驾驶的更快一点";
                TimeOutPanel.GetComponentsInChildren<Text>()[2].text = "没时间了";
                TimeOutPanel.GetComponentsInChildren<Text>()[3].text = "未按时把货物送到";

                FallPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                FallPanel.GetComponentsInChildren<Text>()[1].text = "您把车开到了山谷里";
                FallPanel.GetComponentsInChildren<Text>()[2].text = "坠入山谷";
                FallPanel.GetComponentsInChildren<Text>()[3].text = "小心驾驶，山谷下不是您的目的地";

                WorkerPanel.GetComponentsInChildren<Text>()[0].text = "任务失败";
                WorkerPanel.GetComponentsInChildren<Text>()[1].text = "您撞倒了一位工人";
                WorkerPanel.GetComponentsInChildren<Text>()[2].text = "撞人了";
                WorkerPanel.GetComponentsInChildren<Text>()[3].text = "小心驾驶，严禁酒驾";

                // The fail page ad is requested only outside free mode.
                using (AndroidJavaClass aj = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity"))
                {
                    aj.CallStatic("ShowPageAd", "show_fail");
                }
            }




        }
        else if (StepNum == 2)
        {

            // Hides Step1 and Step2 and shows only Step3.
            foreach (GameObject t in Step1)
            {
                t.SetActive(false);
            }

            foreach (GameObject t in Step2)
            {
                t.SetActive(false);
            }

            foreach (GameObject t in Step3)
            {
                t.SetActive(true);
            }


        }
    }

    /// <summary>
    /// Takes a "tag,flag" string whose tags match those sent by the revive buttons. For example,
    /// "s_ad_fall,1" calls FallPageOpen(false), closing the page and retrying, while any flag other
    /// than "1" reopens it. Input without exactly one comma, or with an unknown tag, does nothing.
    /// </summary>
    public void adReviveCall(string str){
        string[] values = str.Split(',');
        
        if (values.Length == 2){
            if (values[0].Equals("s_ad_fall")){
                if (values[1].Equals("1")){
                    FallPageOpen(false);

                }else{
                    FallPageOpen(true);
                }
            }else if(values[0].Equals("s_ad_timeup")){
                if (values[1].Equals("1")){
                    TimeOutPageOpen(false);

                }else{
                    TimeOutPageOpen(true);
                }
            }else if (values[0].Equals("s_ad_health")){
                if (values[1].Equals("1")){
                    HealthPageOpen(false);

                }else{
                    HealthPageOpen(true);
                }
            }
            else if (values[0].Equals("s_ad_worker")){
                if (values[1].Equals("1")){
                    WorkerPageOpen(false);

                }else{
                    WorkerPageOpen(true);
                }
            }
            else if (values[0].Equals("s_ad_fuel"))
            {
                if (values[1].Equals("1"))
                {
                    // The fuel tag goes to FuelSystem, which handles the empty-fuel notice in the
                    // same way.
                    FuelSystem.instance.NotiFiFuelEmpty(false);
                }
                else
                {
                    FuelSystem.instance.NotiFiFuelEmpty(true);
                }
            }
        }

    }


}
