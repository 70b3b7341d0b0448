/*
 * Builds the whole game in code. Build unloads the previous level, then creates each object in
 * turn and writes its serialized fields by reflection through Set. Every object made is stored
 * under its name, and Get, Text and the example read it back later. Awake runs inside Add, before
 * Set assigns anything, so a script's Awake sees its serialized fields still unset; they are in
 * place by Start, which first runs on the next frame.
 */
using System.Collections.Generic;
using com.ralvetro.services.PushNotificationService;
using Notification;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part that a scene holds: one GameObject a script, its UI, and the serialized
/// fields set as the scene would set them. Objects are found again by name with Get.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Holds the last object made under each name, so a reused name replaces the earlier entry; an
    /// unknown name makes Get throw KeyNotFoundException, and a wrong T throws
    /// InvalidCastException.
    /// </summary>
    static Dictionary<string, Object> made = new Dictionary<string, Object>();

    public static T Get<T>(string name) where T : Object { return (T)made[name]; }
    public static string Text(string name) { return Get<Text>(name).text; }
    /// <summary>
    /// Rounds to whole 0.02 s frames with banker's rounding: 1.2 gives 60 frames, while 0.01 gives
    /// 0.5 and so 0 frames.
    /// </summary>
    public static void Frames(float seconds) { Engine.Frame(0.02f, (int)System.Math.Round(seconds / 0.02f)); }

    static T Add<T>(string name) where T : Component, new()
    {
        T component = new GameObject(name).AddComponent<T>();
        made[name] = component;
        return component;
    }

    static GameObject Obj(string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        made[name] = go;
        return go;
    }

    // Sets serialized fields by name: field, value, field, value...
    public static void Set(Object target, params object[] fields)
    {
        // Takes fields in name/value pairs; an odd count throws IndexOutOfRangeException, and a
        // name with no such field makes Engine.SetField throw on the null FieldInfo.
        for (int i = 0; i < fields.Length; i += 2) Engine.SetField(target, (string)fields[i], fields[i + 1]);
    }

    // Loads the level, then builds the whole game scene in it.
    public static void Build(string level = "Menu")
    {
        // LoadLevel destroys every object of an earlier build, and the stub's == treats destroyed
        // objects as null, so each singleton's Awake check takes the new object and Build can run
        // again.
        Application.LoadLevel(level);
        made.Clear();
        Add<CurrencyManager>("Currency");
        Set(Add<Notify>("Notify"), "popUp", Obj("Popup", false), "UITitle", Add<Text>("Popup title"), "UIMessage", Add<Text>("Popup message"));

        Set(Add<PushNotification>("Push"), "UITitle", Add<Text>("Push title"), "UIMessage", Add<Text>("Push message"),
            "components", Obj("Push components"), "componentRect", (RectTransform)Obj("Push box").transform,
            "giftBox", Obj("Gift box"), "background", Obj("Push background"),
            "blackLayerRend", Add<Image>("Push black layer"), "lightRend", Add<Image>("Push light"));
        Set(Add<PushNotificationHandler>("Push handler"), "SCENE_TO_SHOW_PN", "Menu",
            "averageScoreThreshold", 100, "expertScoreThreshold", 500);

        Set(Add<ContextMenu>("Menu"), "bestScoreCelebration", Obj("Celebration", false));
        Set(Add<ScoreManager>("Score"), "UIBestScorePercentageParent", Obj("Best bar"), "UIBestScoreLoadingBar", Add<Image>("Best bar fill"),
            "UIBestScore", Add<Text>("Best bar text"),
            "UIPopUpPercentageParent", Obj("Percent popup", false), "UIPopUpPercentageBG", Add<Image>("Percent popup bg"),
            "UIPopUpPercentageText", Add<Text>("Percent popup text"),
            "UIPopUpNewRecordParent", Obj("Record popup", false), "UIPopUpNewRecordBG", Add<Image>("Record popup bg"),
            "UIPopUpNewRecordText", Add<Text>("Record popup text"),
            "UIGamePlayScore", Add<Text>("Play score"), "UIGameOverScore", Add<Text>("Game over score"),
            "UIGameOverHighScore", Add<Text>("Game over best"));
        Player player = Add<Player>("Player");
        player.forwardSpeed = 10;
        Add<GamePlay>("GamePlay").player = player;

        // Featured, with a texture and isBroken left false, so HouseAd.IsPerfect keeps it at
        // Start; loadedFromRemote stays false, so GetRandomFeaturedAd skips it when asked for
        // remote ads only.
        HouseAdInfo preloaded = new HouseAdInfo
        {
            featured = true,
            loadedFromDisc = true,
            featuredAdInfo = new FeaturedAdInfo { texture = new Texture2D { name = "bundled.png" } },
            url = new Url { android = "market://details?id=com.example.bundled" }
        };
        // The stub's WWW reads this path relative to the working directory; if the file is
        // missing, Load reports failure through OnJsonRequestComplete and leaves
        // allPerfectFeaturedAd empty.
        Set(Add<HouseAd>("House ad"), "jsonUrl", "file://stubs/houseads/ads.json", "preloadedAds", new[] { preloaded });
        Set(Add<FeaturedAdUi>("Featured ad"), "parent", Obj("Featured parent"), "featuredAdBg", Add<Image>("Featured bg"),
            "featuredAd", Add<RawImage>("Featured image"), "closeImage", Add<Image>("Featured close"), "frequency", 3);

        FBActionHandler facebook = Add<FBActionHandler>("Facebook");
        facebook.connect = Obj("Connect prompt");
        Set(facebook, "friendList", Obj("Friend list", false));
        Add<FBEventReceiver>("Facebook events");
    }

}
