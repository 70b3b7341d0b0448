/// <summary>
/// accessible throughout application
/// </summary>
public class CONSTANT
{
    /// <summary>
    /// Values are const, so callers get them inlined at compile time; RateApp.Rate opens RATE_URL
    /// directly.
    /// </summary>
    public const string FB_APP_LINK = "https://fb.me/YOUR_FB_APP_LINK_ID";
    public const string FB_PAGE_LINK_W_APP = "fb://page/YOUR_FB_PAGE_ID";
    public const string FB_PAGE_LINK = "https://www.facebook.com/RalveTro/";
    public const string FB_IMAGE = "https://assets.example/common/fb/tunnel.png";
    public const string RATE_URL = "https://play.google.com/store/apps/details?id=com.ralvetro.tunnel";
    public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Renaming these strings, not just the fields, makes lookups miss anything stored under the
    /// old text.
    /// </summary>
    public const string KEY_HS = "key_hs";
    public const string TAG_MENU_UI = "UIMenu";
    public const string KEY_FIRST_AD_SERVED = "FirstAdServed";
    public const string giftID = "YOUR_GIFT_ID";
}
