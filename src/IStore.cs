using UnityEngine;

/// <summary>
/// The game's item balances, each kept in PlayerPrefs under its item id ("vc": coins).
/// </summary>
public static class IStore
{
    public static void Give(string item, int amount)
    {
        PlayerPrefs.SetInt(item, PlayerPrefs.GetInt(item) + amount);
    }

    public static void Take(string item, int amount)
    {
        PlayerPrefs.SetInt(item, PlayerPrefs.GetInt(item) - amount);
    }
}
