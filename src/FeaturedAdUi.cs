/*
 * Shows a featured house ad over the screen, fades its overlay and image in and out frame by
 * frame, and opens the ad's link when the image is clicked. The first instance to wake becomes the
 * static self that every static entry point goes through, and it subscribes once to HouseAd's JSON
 * and load-complete events, which can show an ad on their own when firstTimeAutoLoad is set. Show
 * picks an ad and checks the gameplay count, then loads the ad's texture at zero alpha. After a
 * delay, ShowInternal activates the panel and Update runs the fade-in; closing runs the same
 * counter backwards unless closeTransition is off. The fade state (enable, show, close, counter)
 * is static, and Reset clears it and disables the component so Update stops running.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class FeaturedAdUi : MonoBehaviour
{
    public event Action<HouseAdInfo> OnShowFeaturedUi;
    public event Action<HouseAdInfo> OnCloseFeaturedUi;
    
    [SerializeField] private GameObject parent;
    [SerializeField] private Image featuredAdBg;
    [SerializeField] private RawImage featuredAd;
    [SerializeField] private Image closeImage;
    [SerializeField] private float fadeDelay = 0.5f;
    [SerializeField] private float loadDelay = 0.5f;
    /// <summary>
    /// Target background alpha on a 0 to 255 scale, clamped into _overlayFade in Awake; 115 ends
    /// the fade-in at 115/255, about 0.45 alpha.
    /// </summary>
    [SerializeField] private float overlayFade = 115;
    [SerializeField] private bool closeTransition = true;
    [SerializeField] private int frequency = 18;
    [SerializeField] private bool firstTimeAutoLoad = false;
    
    private static FeaturedAdUi self;
    /// <summary>
    /// Starts at -1 so the first call, even with a count of 0, is not rejected as a repeat of the
    /// same gameplay.
    /// </summary>
    private static int gameplayForFeaturedAd = -1;
    
    private static HouseAdInfo _featuredAdInfo;
    private static bool enable = false;
    private static bool show = false;
    private static bool close = false;
    private static float counter;
    private static bool enableImageClick = false;
    private static float _overlayFade;
    private static bool setHouseAdEvent;
    /// <summary>
    /// Set when the events are subscribed; ShowFeatureAdAfterLoadedHouseAd only shows an ad if the
    /// load completes within houseAdLoadDelay seconds of this time.
    /// </summary>
    private static DateTime setOnHouseAdLoadCompleteEventTime;
    private bool _isOpen = false;
    private float houseAdLoadDelay = 2;

    public static bool isOpen { get { return self._isOpen; } }

	void Awake () 
    {
        // Only the first instance claims self and subscribes to HouseAd events; later instances
        // leave both alone.
        if (self == null)
        {
            self = this;
            SetHouseAdEvent();
            CheckOverlayFadeValue(overlayFade);
        }
	}

    void Start()
    {
        // The panel stays hidden until ShowInternal, and Reset disables the component so Update
        // does not run while idle.
        parent.SetActive(false);
        Reset();
    }

    private void CheckOverlayFadeValue(float overlayFadeValue)
    {
        if (overlayFadeValue < 0)
        {
            _overlayFade = 0;
        }
        else if (overlayFadeValue > 255)
        {
            _overlayFade = 255;
        }
        else
        {
            _overlayFade = overlayFadeValue;
        }
    }
    
    public static void Close()
    {
        self.OnClickCloseButton();
    }
    
    public void OnClickCloseButton()
    {
        // Once a fade-out is running, close is true, so further clicks are ignored until it ends.
        // The counter restarts at fadeDelay, so the fade-out always begins from full alpha, even
        // if the fade-in was only partway.
        if (close == false && closeTransition == true)
        {
            counter = fadeDelay;
            enabled = true;
            close = true;
            // A fade-in still running stops here, so its end cannot Reset the close away.
            show = false;
            enable = true;
            enableImageClick = false;
        }
        else if(closeTransition == false)
        {
            enable = false;
            enableImageClick = false;
            parent.SetActive(false);
            _isOpen = false;
            if (OnCloseFeaturedUi != null)
            {
                OnCloseFeaturedUi(_featuredAdInfo);
            }
        }
    }

    private void CloseInternal()
    {
        parent.SetActive(false);
        _isOpen = false;
        if (OnCloseFeaturedUi != null)
        {
            OnCloseFeaturedUi(_featuredAdInfo);
        }
    }
    
    void Update()
    {
        if(enable)
        {
            if(show)
            {
                counter += Time.deltaTime;
                if(counter <= fadeDelay)
                {
                    // For example, with fadeDelay 0.5 and counter 0.25, the image alpha is 0.5 and
                    // the background alpha is 115*0.5/255, about 0.23.
                    SetAlpha(featuredAdBg, (_overlayFade * counter/fadeDelay)/255);
                    SetAlpha(counter/fadeDelay);
                }
                else
                {
                    // Clicks count only after the fade-in ends. Reset stops Update, and alpha is
                    // set to 1 because the last frame may have left it just below.
                    enableImageClick = true;
                    Reset();
                    SetAlpha(1f);
                }
            }
            
            if(close)
            {
                counter -= Time.deltaTime;
                if (counter >= 0)
                {
                    SetAlpha(featuredAdBg, (_overlayFade * counter / fadeDelay)/255);
                    SetAlpha(counter / fadeDelay);
                }
                else
                {
                    // The counter has dropped below zero, so the fade-out is done; the state is
                    // cleared before the panel hides and listeners are told.
                    Reset();
                    CloseInternal();
                }
            }
        }
    }

    private static void SetAlpha(MaskableGraphic graphic, float alpha)
    {
        graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
    }
    
    private static void SetAlpha(float alpha)
    {
        SetAlpha(self.featuredAd, alpha);
        SetAlpha(self.closeImage, alpha);
    }
    
    /// <summary>
    /// Setting enabled to false stops Unity from calling Update until ShowInternal or a close turns
    /// it back on.
    /// </summary>
    private void Reset()
    {
        show = false;
        close = false;
        counter = 0f;
        enable = false;
        enabled = false;
    }

    /// <summary>
    /// Show features ad based on GamePlayed value;
    /// </summary>
    /// <param name="skipSameGameplay">for first time show call use false otherwise always use true.</param>
    public static void Show(int currentGamePlayed = 0, bool skipSameGameplay = true, float delay = 0)
    {
        if (self._isOpen == true)
        {
            return;
        }
        
        if (IsAvailableFeaturedAd(currentGamePlayed, skipSameGameplay) == false)
        {
            return;
        }
        
        HouseAdInfo featuredAd = new HouseAdInfo();
        bool featuredAdFound = false;
        // Remote ads are preferred once HouseAd is ready, and preloaded ones are used otherwise;
        // if neither list has entries, nothing is shown.
        if (HouseAd.isReady && HouseAd.allPerfectFeaturedAd.Length > 0)
        {
            featuredAdFound = HouseAd.GetRandomFeaturedAd(HouseAd.allPerfectFeaturedAd, out featuredAd, false);
        }
        else if (HouseAd.allPerfectPreloadedFeaturedAd.Length > 0)
        {
           featuredAdFound = HouseAd.GetRandomFeaturedAd(HouseAd.allPerfectPreloadedFeaturedAd, out featuredAd, false);
        }

        if (featuredAdFound == true)
        {
            Show(featuredAd, currentGamePlayed, skipSameGameplay, delay);
        }
    }
    
    private static void Show(HouseAdInfo houseAd, int currentGamePlayed, bool skipSameGameplay = true, float delay = 0)
    {
        if (self._isOpen == true)
        {
            return;
        }
        
        if (IsAvailableFeaturedAd(currentGamePlayed, skipSameGameplay) == false)
        {
            return;
        }
        
        // A zero or negative delay falls back to loadDelay, so the ad shows without waiting only
        // when loadDelay itself is not positive.
        if (delay <= 0)
        {
            delay = self.loadDelay;
        }
        
        enableImageClick = false;
        _featuredAdInfo = houseAd;
        // The texture comes from the nested featuredAdInfo, not from HouseAdInfo.texture.
        self.featuredAd.texture = _featuredAdInfo.featuredAdInfo.texture;
        SetAlpha(self.featuredAdBg, 0f);
        SetAlpha(0f);
        if (delay > 0)
        {
            // Invoke looks the method up by name, so renaming ShowInternal makes this call stop
            // working without a compile error.
            self.Invoke("ShowInternal", delay);
        }
        else
        {
            self.ShowInternal();
        }

        // The count is recorded before the delayed ShowInternal runs, so a second Show with the
        // same count during the delay is rejected even though the ad is not open yet.
        gameplayForFeaturedAd = currentGamePlayed;
    }

    /// <summary>
    /// If perfect house ad json load fail and we do have perfect preloaded house ad then we can call show method to show featured ad
    /// </summary>
    void OnHouseAdJsonRequestComplete(bool success, string jsonString)
    {
        if (firstTimeAutoLoad)
        {
            if (success == false && HouseAd.totalPerfectPreloadedFeaturedAd > 0)
            {
                // The JSON request failed, so a random preloaded ad is shown at once as gameplay
                // 0.
                Show(HouseAd.allPerfectPreloadedFeaturedAd[UnityEngine.Random.Range(0, HouseAd.totalPerfectPreloadedFeaturedAd)], 0, true);
            }
            
            if (success == true && HouseAd.isReady == false && HouseAd.totalPerfectPreloadedFeaturedAd > 0)
            {
                // If HouseAd becomes ready first, the ad shown then records gameplay 0, and this
                // delayed call is rejected as the same gameplay.
                Invoke("ShowFeaturedAdIfHouseAdNotReady", houseAdLoadDelay);
            }
        }
    }
    
    private void ShowInternal()
    {
        parent.SetActive(true);
        _isOpen = true;
        if (OnShowFeaturedUi != null)
        {
            OnShowFeaturedUi(_featuredAdInfo);
        }
        show = true;
        enable = true;
        enabled = true;
    }

    /// <summary>
    /// If after json load successfully we found perfect house ad and it's not ready yet 
    /// so we will wait for houseAd.isReady, if isReady event not fired till that "houseAdLoadDelay" time
    /// than only we will show preloaded featured ad but first call this.
    /// </summary>
    void ShowFeatureAdAfterLoadedHouseAd()
    {
        if (firstTimeAutoLoad)
        {
            // Time is measured from the moment of subscription in Awake, not from when the JSON
            // completed.
            if (DateTime.Now.Subtract(setOnHouseAdLoadCompleteEventTime).TotalSeconds < houseAdLoadDelay)
            {
                Show(0, true);
            }
        }
    }

    /// <summary>
    /// must show preloaded perfect featured ad after waiting some amount of time houseAdLoadDelay
    /// </summary>
    void ShowFeaturedAdIfHouseAdNotReady()
    {
        Show(HouseAd.allPerfectPreloadedFeaturedAd[UnityEngine.Random.Range(0, HouseAd.totalPerfectPreloadedFeaturedAd)], 0, true);
    }

    public void OnClickAdImage()
    {
        // Clicks during the fade-in or fade-out are ignored.
        if (enableImageClick)
        {
            Application.OpenURL(_featuredAdInfo.GetPlatformBasedUrl());
            OnClickCloseButton();
        }
    }
    
    static bool IsAvailableFeaturedAd(int currentGamePlayed, bool skipSameGameplay)
    {
        // With a frequency of 18, counts 0, 18 and 36 pass and 5 fails; a frequency of zero or
        // less rejects every count, and skipSameGameplay rejects a count that was already shown.
        if (skipSameGameplay == true && currentGamePlayed == gameplayForFeaturedAd)
        {
            return false;
        }

        if (currentGamePlayed == 0 && self.frequency > 0)
        {
            return true;
        }

        if (self.frequency > 0 && currentGamePlayed%self.frequency == 0)
        {
            return true;
        }

        return false;
    }

    private void SetHouseAdEvent()
    {
        if (setHouseAdEvent == false)
        {
            // The static flag keeps the handlers from being added twice while the static state
            // lasts.
            setHouseAdEvent = true;
            HouseAd.OnHouseAdLoadComplete += ShowFeatureAdAfterLoadedHouseAd;
            HouseAd.OnJsonRequestComplete += OnHouseAdJsonRequestComplete;
            setOnHouseAdLoadCompleteEventTime = DateTime.Now;
        }
    }
}

/// <summary>
/// Being a struct, it is copied on assignment, so _featuredAdInfo keeps its own copy of the fields
/// it was given.
/// </summary>
[Serializable]
public struct HouseAdInfo
{
    public Texture2D texture;
    public FeaturedAdInfo featuredAdInfo;
    public Url url;
    public bool featured;
    public bool isBroken;
    public bool loadedFromRemote;
    public bool loadedFromDisc;
    public int updated;

    public string GetPlatformBasedUrl()
    {
        return url.android;
    }
}
