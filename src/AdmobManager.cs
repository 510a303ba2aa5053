/*
 * Keeps a single scene-surviving manager over the AdmobAd plugin that tracks banner and
 * interstitial state through plugin events. Init reads a persisted disabled flag from PlayerPrefs
 * under "AdmobDisabled", writing 0 on first run. When ads are enabled, it initialises the plugin
 * with the platform's IDs and then starts loading both ad kinds. Show calls made before an ad has
 * loaded only set a pending flag, which the matching receive callback consumes. Failed loads are
 * retried at once while ads stay enabled. DisableAllAds and EnableAllAds flip the plugin and
 * persist the flag for the next Init.
 */
using UnityEngine;
 



public class AdmobManager : MonoBehaviour {
    
    /// <summary>
    /// Set by the first manager to run Awake; later managers destroy their own game object instead.
    /// </summary>
    public static AdmobManager Instance = null;
    
    public AdmobAd.BannerAdType BannerAdType;
    public AdmobAd.AdLayout BannerAdPosition;
    
    /// <summary>
    /// InitAdMob passes the Android pair on Android and the iOS pair on iPhone; on any other
    /// platform neither pair is passed.
    /// </summary>
    public string BannerIdAndroid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public string InterstitialIdAndroid = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    public string BannerIdIOS = string.Empty;
    public string InterstitialIdIOS = string.Empty;
    
    public bool debug;
    
    public bool isInterstitialReady
    {
        get { return _isInterstitialReady; }
        private set { _isInterstitialReady = value; }
    }
    
    public bool isInterstitialLoading
    {
        get { return _isInterstitialLoading; }
        private set { _isInterstitialLoading = value; }
    }
    
    public bool isInterstitialVisible
    {
        get { return _isInterstitialVisible; }
        private set { _isInterstitialVisible = value; }
    }
    
    public bool showIfInterstitialReady
    {
        get { return _showIfInterstitialReady; }
        private set { _showIfInterstitialReady = value; }
    }
    
    public bool isBannerReady
    {
        get { return _isBannerReady; }
        private set { _isBannerReady = value; }
    }
    
    public bool isBannerLoading
    {
        get { return _isBannerLoading; }
        private set { _isBannerLoading = value; }
    }
    
    public bool isBannerVisible
    {
        get { return _isBannerVisible; }
        private set { _isBannerVisible = value; }
    }
    
    public bool showIfBannerReady
    {
        get { return _showIfBannerReady; }
        private set { _showIfBannerReady = value; }
    }

    /// <summary>
    /// Backed by an int that is written to and read from PlayerPrefs unchanged; only a stored 1
    /// counts as disabled, and any other value reads as enabled.
    /// </summary>
    public bool isAdvertsDisabled
    {
        get { return _isAdvertsDisabled == 1; }
        private set { _isAdvertsDisabled = value ? 1 : 0; }
    }

    private bool _isInterstitialReady;
    private bool _isInterstitialLoading;
    private bool _isInterstitialVisible;
    private bool _showIfInterstitialReady;

    private bool _isBannerReady;
    private bool _isBannerLoading;
    private bool _isBannerVisible;
    private bool _showIfBannerReady;

    private int _isAdvertsDisabled = 0;
    /// <summary>
    /// Static, so it is shared by every manager instance; it is passed by reference to
    /// AdmobAdAgent.RetainGameObject.
    /// </summary>
    private static bool _instanceFound = false;
    
    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this.gameObject);
            Debug.LogWarning("You have duplicate AdMob Managers in your scene!");
        }

        AdmobAdAgent.RetainGameObject(ref _instanceFound, this.gameObject);
        AdmobAd.Instance();
    }

    /// <summary>
    /// Handlers are added to static plugin events here and removed with the same delegates in
    /// OnDisable, so a disabled or destroyed manager stops receiving callbacks.
    /// </summary>
    void OnEnable() {
        AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        
        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        
        AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;
        
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
    }
    
    void OnDisable() {
        AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        
        AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;
        
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
    }

    /// <summary>
    /// Must run before the Load and Show methods can reach an initialised plugin; when ads are
    /// disabled, nothing is initialised or loaded.
    /// </summary>
    public void Init(bool showBanner = false, bool showInterstitial = false)
    {
        // Check PlayerPrefs
        if (PlayerPrefs.HasKey("AdmobDisabled"))
        {
            _isAdvertsDisabled = PlayerPrefs.GetInt("AdmobDisabled");
        }
        else
        {
            // Writes the key on first run so the next HasKey check finds it.
            _isAdvertsDisabled = 0;
            PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
        }

        if (!isAdvertsDisabled)
        {
            // Init Admob
            InitAdMob();

            // Load Banner/Interstitial
            LoadBanner(showBanner);
            LoadInterstitial(showInterstitial);
        }
    }
    
    public void InitAdMob()
    {
        // On platforms other than Android and iPhone, such as the editor, the plugin's Init is
        // never called.
        if(Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().Init(BannerIdAndroid, InterstitialIdAndroid);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AdmobAd.Instance().Init(BannerIdIOS, InterstitialIdIOS);
        }
    }

    public void LoadInterstitial(bool showInterstitial = false)
    {
        // check if ad is loading or already in memory
        if ((!isInterstitialLoading) && (!isInterstitialReady))
        {
            // Load Interstitial
            AdmobAd.Instance().LoadInterstitialAd(true);
            // Cleared again by OnReceiveAdInterstitial or OnFailedToReceiveAdInterstitial; while
            // it stays set, further calls start no second load.
            isInterstitialLoading = true;
        }

        // Show Interstitial - pass showInterstitial parameter
        if (showInterstitial)
        {
            ShowInterstitial();
        }
    }
    
    public void ShowInterstitial()
    {
        if (isInterstitialReady)
        {
            // Show Interstitial
            AdmobAd.Instance().ShowInterstitialAd();
        }
        else
        {
            // Deferred request; OnReceiveAdInterstitial shows the ad and clears this flag once
            // loading completes.
            showIfInterstitialReady = true;
        }
    }
    
    
    
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    // BANNER
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    
    public void LoadBanner(bool showBanner = false)
    {
        // Check if ad is loading or already in memory
        if ((!isBannerLoading) && (!isBannerReady))
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                AdmobAd.Instance().LoadBannerAd(BannerAdType, BannerAdPosition, true);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The x-position remains the same, so in the y-position we keep the remainder of the height after height the ad took as spacing
                Vector2 paddingForBanner = AdmobAd.Instance().GetAdSizeInPixels(BannerAdType);    
                // The first int argument is half the screen height minus half the ad's pixel
                // height. With Screen.height 1136 and an ad 100 pixels tall, it is 568 - 50 = 518,
                // and the cast drops any fraction.
                AdmobAd.Instance().LoadBannerAd(BannerAdType, (int)(Screen.height*0.5f-paddingForBanner.y*0.5f), 0, true);
            }
            
            // Reset by OnReceiveAd or OnFailedToReceiveAd.
            isBannerLoading = true;
        }

        // Pass showBanner parameter
        if (showBanner)
        {
            ShowBanner();
        }
    }
    
    public void ShowBanner()
    {
        if (isBannerReady)
        {
            AdmobAd.Instance().ShowBannerAd();
        }
        else
        {
            showIfBannerReady = true;
        }
    }
    
    /// <summary>
    /// Clearing the pending flag keeps a banner that finishes loading later from showing itself.
    /// isBannerReady stays true, so ShowBanner can redisplay the banner without a reload.
    /// </summary>
    public void HideBanner()
    {
        isBannerVisible = false;
        showIfBannerReady = false;
        AdmobAd.Instance().HideBannerAd();
    }

    public void RefreshBanner()
    {
        AdmobAd.Instance().RefreshBannerAd();
    }
    
    /// <summary>
    /// Clearing the ready flag lets the next LoadBanner request a fresh banner; isBannerLoading is
    /// left unchanged.
    /// </summary>
    public void DestroyBanner()
    {
        isBannerReady = false;
        AdmobAd.Instance().DestroyBannerAd();
    }
    
    
    
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    // VIP - BUY / RESTORE
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    
    public void DisableAllAds()
    {
        // Disable Admob
        AdmobAd.Instance().DisableAd();
        isAdvertsDisabled = true;
        // Persisted so the next Init skips all plugin setup and loading.
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
    }

    /// <summary>
    /// Only the plugin state and the stored flag change here; LoadBanner or LoadInterstitial must
    /// follow before any ad appears.
    /// </summary>
    public void EnableAllAds()
    {
        // Enable Admob
        AdmobAd.Instance().EnableAd();
        isAdvertsDisabled = false;
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
    }
    
    
    
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    // Banner CallBacks
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    
    void OnReceiveAd() {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnReceiveAd() Fired." );
        }

        // ShowBanner below checks this flag, so it must be set before a pending show is honoured.
        isBannerReady = true; // ad is loaded and ready to be shown
        isBannerLoading = false;
        if (showIfBannerReady)
        {
            ShowBanner();
            // The pending request is consumed once ShowBanner has passed it to the plugin.
            showIfBannerReady = false;
        }
    }
    
    void OnFailedToReceiveAd(string error) {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + error );
        }
        // Must be cleared first, because LoadBanner starts a load only when the banner is neither
        // loading nor ready.
        isBannerLoading = false;

        // Load a new ad
        if (!isAdvertsDisabled)
        {
            // Retries at once and passes any pending show request into the new load.
            LoadBanner(showIfBannerReady);
        }
    }
    
    void OnAdShown() {

        if (debug)
        {
            print(this.GetType().ToString() + " - OnAdShown() Fired.");
        }
        // Visibility follows plugin events rather than ShowBanner, so it stays false until the
        // plugin reports the banner shown.
        isBannerVisible = true;
    }
    
    void OnAdHidden() {

        if (debug)
        {
            print(this.GetType().ToString() + " - OnAdHidden() Fired.");
        }
        isBannerVisible = false;
    }
    
    void OnLeaveApplication() {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnLeaveApplication() Fired." );
        }
        // A banner tap that leaves the app is logged as a Google Analytics event.
        GoogleAnalytics.Instance.LogEvent("AdMob Clicks", "Banner clicked", string.Empty, 0);
    }

    
    
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    // Interstitial CallBacks
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // 
    
    void OnReceiveAdInterstitial() {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnReceiveAdInterstitial() Fired." );
        }

        // Set before the pending check, because ShowInterstitial only calls the plugin when ready
        // is true.
        isInterstitialReady = true;
        isInterstitialLoading = false;
        if (showIfInterstitialReady)
        {
            ShowInterstitial();
            showIfInterstitialReady = false;
        }
    }

    void OnFailedToReceiveAdInterstitial(string error) {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + error );
        }

        // Retries immediately and keeps any pending show request, but only while ads are enabled.
        isInterstitialLoading = false;

        // Load a new interstitial
        if (!isAdvertsDisabled)
        {
            LoadInterstitial(showIfInterstitialReady);
        }
    }
    
    void OnPresentScreenInterstitial() {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnPresentScreenInterstitial() Fired." );
        }
        // A presented interstitial is spent, so clearing ready lets the next LoadInterstitial
        // fetch a new one.
        isInterstitialReady = false;
        isInterstitialVisible = true;
    }
    
    void OnDismissScreenInterstitial() {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnDismissScreenInterstitial() Fired." );
        }

        isInterstitialVisible = false;
        // Preloads the next interstitial without showing it.
        LoadInterstitial();
    }
    
    void OnLeaveApplicationInterstitial() {
        if (debug)
        {
            print( this.GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired." );
        }
        // Interstitial taps that leave the app are logged separately from banner taps.
        GoogleAnalytics.Instance.LogEvent("AdMob Clicks", "Interstitial clicked", string.Empty, 0);
    }
}
