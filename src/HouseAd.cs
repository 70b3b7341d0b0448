using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's own ads. On Start it takes the perfect ones of the bundled list, then loads the list
/// from jsonUrl and each featured ad's image. A perfect featured ad is featured, not broken, and
/// has its featured image.
/// </summary>
public class HouseAd : MonoBehaviour
{
    public static event Action OnHouseAdLoadComplete;
    public static event Action<bool, string> OnJsonRequestComplete;

    public static bool isReady;
    public static HouseAdInfo[] allPerfectFeaturedAd = new HouseAdInfo[0];
    public static HouseAdInfo[] allPerfectPreloadedFeaturedAd = new HouseAdInfo[0];
    public static int totalPerfectPreloadedFeaturedAd { get { return allPerfectPreloadedFeaturedAd.Length; } }

    [SerializeField]
    private string jsonUrl;
    [SerializeField]
    private HouseAdInfo[] preloadedAds = new HouseAdInfo[0];

    [Serializable]
    private class HouseAdList
    {
        public HouseAdInfo[] ads;
    }

    void Start()
    {
        allPerfectPreloadedFeaturedAd = Array.FindAll(preloadedAds, IsPerfect);
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        WWW www = new WWW(jsonUrl);
        yield return www;
        bool success = string.IsNullOrEmpty(www.error);
        if (OnJsonRequestComplete != null) OnJsonRequestComplete(success, www.text);
        if (success == false) yield break;

        HouseAdInfo[] ads = JsonUtility.FromJson<HouseAdList>(www.text).ads;
        for (int i = 0; i < ads.Length; i++)
        {
            if (ads[i].featured == false) continue;
            WWW image = new WWW(ads[i].featuredAdInfo.url);
            yield return image;
            ads[i].isBroken = !string.IsNullOrEmpty(image.error);
            ads[i].loadedFromRemote = !ads[i].isBroken;
            ads[i].featuredAdInfo.texture = image.texture;
        }
        allPerfectFeaturedAd = Array.FindAll(ads, IsPerfect);
        isReady = true;
        if (OnHouseAdLoadComplete != null) OnHouseAdLoadComplete();
    }

    static bool IsPerfect(HouseAdInfo ad)
    {
        return ad.featured && !ad.isBroken && ad.featuredAdInfo != null && ad.featuredAdInfo.texture != null;
    }

    /// <param name="onlyFromRemote">true: only ads whose image was loaded from the server.</param>
    public static bool GetRandomFeaturedAd(HouseAdInfo[] ads, out HouseAdInfo ad, bool onlyFromRemote)
    {
        HouseAdInfo[] usable = Array.FindAll(ads, a => IsPerfect(a) && (a.loadedFromRemote || !onlyFromRemote));
        ad = usable.Length > 0 ? usable[UnityEngine.Random.Range(0, usable.Length)] : new HouseAdInfo();
        return usable.Length > 0;
    }
}

[Serializable]
public class FeaturedAdInfo
{
    public string url;
    public Texture2D texture;
}

[Serializable]
public class Url
{
    public string android;
}
