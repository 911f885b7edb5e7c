using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps one persistent ad object across scenes for the bottom banner and the interstitial.
/// </summary>
public class ShowAdmob : MonoBehaviour {
    private BannerView bannerView;

    private InterstitialAd interstitial;

    public string adUnitID;
    public string interUnitID;

    private static ShowAdmob mInstance = null;
    public static ShowAdmob Instance
    {
        get { 
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<ShowAdmob>();
            }
            return mInstance; 
        }
    }
    /// <summary>
    /// A second copy is destroyed so only the first survives scene loads and keeps its ads.
    /// </summary>
    void Awake()
    {
        if (mInstance)
            Destroy(gameObject);
        else
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
	// Use this for initialization
    void Start()
    {
        // Begins loading an interstitial at startup so ShowBigBanner can find one ready later.
        RequestShowBigBanner();
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Builds a new bottom banner each call; the previous bannerView is replaced without being
    /// destroyed.
    /// </summary>
    public void RequestShowSmallBanner()
    {  
          bannerView = new BannerView(adUnitID, AdSize.Banner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.AdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.AdOpened += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.AdClosing += HandleAdClosing;
        // Called when the ad click caused the user to leave the application.
        bannerView.AdClosed += HandleAdClosed;
        // Handlers only log; nothing else reacts to banner events.
        bannerView.AdLeftApplication += HandleAdLeftApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
                .Build();

        // Load the banner with the request.
          bannerView.LoadAd(request);

    }
     
    /// <summary>
    /// Replaces the interstitial with a freshly loading one; the old instance is not destroyed.
    /// </summary>
    public void RequestShowBigBanner()
    {
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(interUnitID);
 
        // Called when an ad request has successfully loaded.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        // Called when the interstitial when an ad request failed to load.
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called  when an interstitial's content is about to expand into full screen.
        interstitial.AdOpened += HandleInterstitialOpened;
        // Called  when the interstitial if clicked.
        interstitial.AdClosing += HandleInterstitialClosing;
        // Called  when the user has returned from the app's background state after an ad has been clicked.
        interstitial.AdClosed += HandleInterstitialClosed;
        // Called when an ad click caused the user to leave the application.
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        // Load an interstitial ad
        interstitial.LoadAd(createAdRequest());
    }
     
    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .Build();
    }
     
    /// <summary>
    /// Shows the interstitial loaded earlier, then starts loading the next one.
    /// </summary>
    public void ShowInter()
    {
        interstitial.Show();
        RequestShowBigBanner();
    }

    /// <summary>
    /// Needs RequestShowSmallBanner to have run first, otherwise bannerView is null.
    /// </summary>
    public void HideSmallBanner()
    {
        bannerView.Hide();
    }
    public void DestroySmallBanner()
    {
        bannerView.Destroy();
    }
    public void DestroyBigBanner()
    {
        interstitial.Destroy();
    }
    public void ShowSmallBanner()
    {
        bannerView.Show();
    }
     
    /// <summary>
    /// Shows only when loaded; otherwise nothing happens and no new load is started.
    /// </summary>
    public void ShowBigBanner()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
     
     
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print(EncryptManager.getInstance().decode("JgADBwQQLg0iDgwIEApOBBsGBgFPGwsCCAUDCwpP"));
    }
     
    /// <summary>
    /// Logs the failure message; nothing retries.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQKQgHDQgIIQE8BA4GAQMKKApBCBoQABpBHwYLEAYfCwVNGxwaBkEABhsGDg4LW00=")   + args.Message);
    }
     
    public void HandleAdOpened(object sender, System.EventArgs args)
    {
           MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQLg0hEQgCEApOBBsGBgFPGwsCCAUDCwo="));
    }
     
    void HandleAdClosing(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQLg0tDQIfHAAJQQgVDRsbSRwEDgkcGAsF"));
    }
     
    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQLg0tDQIfEApOBBsGBgFPGwsCCAUDCwo="));
    }
    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQLg0iBAsYNB4eDQQACQEGBgBBCBoQABpBHwYLEAYfCwU="));
    }
     
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQJgcaBB8fAQcaCAwPJBoODQsFTQkDCwAVTRENFgoAGAQJQg=="));
    }
     
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
            MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQJgcaBB8fAQcaCAwPLhQGBQsFOQM5AQ8FTQYeEAEdThMIDxAHGAQJQx8cGwFODAgfBg8JBFdD")   
                + args.Message);
    }
     
    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQJgcaBB8fAQcaCAwPJwUKBwsFTQkDCwAVTRENFgoAGAQJ"));
    }
    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQJgcaBB8fAQcaCAwPKxkAGgcPCkwQGAsPGUMaEAwMBxcICA=="));
    }
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQJgcaBB8fAQcaCAwPKxkAGgsFTQkDCwAVTRENFgoAGAQJ"));
    }
    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("JgADBwQQJgcaBB8fAQcaCAwPJBAJHS8RHQAcDQ8VBAwGVQofCw8ZTAcLDQQEFQ0R"));
    }
}
