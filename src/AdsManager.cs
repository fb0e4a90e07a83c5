using UnityEngine;
using GoogleMobileAds.Api;



public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance { get; set; }
    public string AdbuddizID;
    public string BannerAndroidID;
    public string InterstitialAndroidID;
    [HideInInspector]
    public string BannerIosID;
    [HideInInspector]
    public string InterstitialIosID;

    public bool showAds = true;
    public bool useAdBuddiz = true;
    public bool useAdMob = true;

    bool adsEnabled = false;
    [HideInInspector]
    public bool exitAds = false;
    [HideInInspector]
    public bool firstScreenAds = false;
    [HideInInspector]
    public bool showInterstitialOnTimer = false;

    BannerView bannerView;

    InterstitialAd interstitial;

    public bool AdsEnabled
    {
        get { return adsEnabled; }
    }

    bool adBuddizEnabled;
    bool adMobEnabled;
    [HideInInspector]
    public bool interstitialRequested = false;
    bool interstitialShownInPause = false;
    [HideInInspector]
    public float interstitialTime = 0;
    float timer = 0;
    public bool showInterstitialOnLwasL = true;
    /// <summary>
    /// Method for external calls when showing ads
    /// </summary>
    [HideInInspector]
    public void EnableAds()
    {
        
        EnableAdbuddiz();
        EnableAdMob();
        adsEnabled = true;
    }

    public void DisableAds()
    {
      
        DisableAdbuddiz();
        DisableAdMob();
        adsEnabled = false;
    }

    void EnableAdbuddiz()
    {
        if (useAdBuddiz )
        {
            adBuddizEnabled = true;
			
        }
	
    }



    void DisableAdbuddiz()
    {
        adBuddizEnabled = false;
    }

    void EnableAdMob()
    {
        if (useAdMob)
        {
			RequestBanner();
            adMobEnabled = true;
        }
    }

    void DisableAdMob()
    {
        if (bannerView != null) bannerView.Destroy();
        adMobEnabled = false;
    }


    void Awake()
    {

        //если это первый экземпляр класса если синглетон
        if (Instance == null)
        {
            //не уничтожать при ресте сцены
            DontDestroyOnLoad(gameObject);
            Instance = this;
            
            if(showAds)EnableAds();
            
            if(Application.isEditor){
                DisableAds();
                enabled = false;
            }
        }
        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
        AdBuddizBinding.SetLogLevel(AdBuddizBinding.ABLogLevel.Info);
        //используемый ключ
        AdBuddizBinding.SetAndroidPublisherKey(AdbuddizID);
        //загружаем картинку
        AdBuddizBinding.CacheAds();	


        if (showAds && useAdBuddiz) { EnableAdbuddiz(); }
        if (showAds && useAdMob) { EnableAdMob(); }
         
    }

    void Update()
    {
        if (adsEnabled)
        {
            //индикатор загрузки начался
            if (useAdMob && !interstitialRequested)
            { RequestInterstitial(); interstitialRequested = true; }

			if (showInterstitialOnTimer)
            {
				//самостоятельный таймер
                if (timer > interstitialTime) { timer = 0; ShowInterstitial(); }
                else timer += Time.deltaTime;
            }

            //при паузе показ один раз хоть что то
            if (MApplication.instance.pause && !interstitialShownInPause)
            {
                interstitialShownInPause = true;
                ShowInterstitial();
            }
            //если нет паузы то в будущем можно будет показать интерстицион
            if (!MApplication.instance.pause)
            {
                interstitialShownInPause = false;
            }
            
        }
    }


   

    void OnLevelWasLoaded()
    {
        if (showInterstitialOnLwasL)
        {
            if (Application.loadedLevelName == "Settings" || Application.loadedLevelName == "Levels")
            {
                ShowInterstitial();
            }
        }


    }




    /// <summary>
    /// Manual interstitial show
    /// </summary>
    public void ShowInterestial()
    {
        if (adsEnabled)
        {
			//сначало показ гула
            if (useAdMob && interstitial.IsLoaded()) { interstitial.Show(); interstitialRequested = false; }
			else 
			if (useAdBuddiz) AdBuddizBinding.ShowAd();
        }
    }



  

    //AdMob  events
    void RequestBanner()
	{
        
        
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
    string adUnitId = BannerAndroidID;
#elif UNITY_IPHONE
	string adUnitId = BannerIosID;
#else
		string adUnitId = "unexpected_platform";
#endif
        // Create a smart banner at the bottom of the screen, in place of any earlier one.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        //Handle Ads events
        bannerView.AdLoaded            += HandleAdLoaded;
        bannerView.AdFailedToLoad      += HandleAdFailedToLoad;
        bannerView.AdOpened            += HandleAdOpened;
        bannerView.AdClosing           += HandleAdClosing;
        bannerView.AdClosed            += HandleAdClosed;
        bannerView.AdLeftApplication   += HandleAdLeftApplication;
        // load Ad
        bannerView.LoadAd(createAdRequest());
    }

    void RequestInterstitial()
    {
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
    string adUnitId = InterstitialAndroidID;
#elif UNITY_IPHONE
	string adUnitId = InterstitialIosID;
#else
	string adUnitId = "unexpected_platform";
#endif

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);
        //Handle Ads events
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        // load Ad
        interstitial.LoadAd(createAdRequest());
    }

    // Create an ad request.
    AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new System.DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            interstitialRequested = false;
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
       print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
       print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
       print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
       print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
       print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
       print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
       print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
       print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
       print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
       print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        if (exitAds) Application.Quit();
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
       print("HandleInterstitialLeftApplication event received");
    }
#endregion
    #region AdBuddiz callback handlers
    void OnEnable()
    {

        // Register to all possible Adbuddiz callback given by AdBuddizManager
        AdBuddizManager.didFailToShowAd += DidFailToShowAd;
        AdBuddizManager.didCacheAd += DidCacheAd;
        AdBuddizManager.didShowAd += DidShowAd;
        AdBuddizManager.didClick += DidClick;
        AdBuddizManager.didHideAd += DidHideAd;
    }

    void OnDisable()
    {

        // unregister
        AdBuddizManager.didFailToShowAd -= DidFailToShowAd;
        AdBuddizManager.didCacheAd -= DidCacheAd;
        AdBuddizManager.didShowAd -= DidShowAd;
        AdBuddizManager.didClick -= DidClick;
        AdBuddizManager.didHideAd -= DidHideAd;
    }

// Implement all the possible AdBuddiz callback. This means that the interstitial has a precise status.

    void DidFailToShowAd(string adBuddizError)
    {
        // log error to NSLog or console
        AdBuddizBinding.LogNative("DidFailToShowAd: " + adBuddizError);
        Debug.Log("Unity: DidFailToShowAd: " + adBuddizError);
    }

    void DidCacheAd()
    {
        // log callback to NSLog or console
        AdBuddizBinding.LogNative("DidCacheAd");
        Debug.Log("Unity: DidCacheAd");
    }

    void DidShowAd()
    {
        // log callback to NSLog or console
        AdBuddizBinding.LogNative("DidShowAd");
        Debug.Log("Unity: DidShowAd");
    }

    void DidClick()
    {
        // log callback to NSLog or console
        AdBuddizBinding.LogNative("DidClick");
        Debug.Log("Unity: DidClick");
    }

    void DidHideAd()
    {
        if (exitAds) Application.Quit();
        // log callback to NSLog
        AdBuddizBinding.LogNative("DidHideAd");
        Debug.Log("Unity: DidHideAd");
    }


    #endregion

}
