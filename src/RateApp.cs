/*
 * Prompts the player once to rate the game and opens the store listing. A PlayerPrefs integer
 * under REVIEW_KEY is the flag: CheckForReviewApp shows the popup only while it reads 0, which is
 * its default when unset, and both ShowReview and Rate set it to 1.
 */
using System;
using UnityEngine;
using Notification;

public class RateApp : MonoBehaviour
{
    public const string REVIEW_KEY = "reviewKey";
    public static int rateAppAtGamePlay = 30;
    public static bool isNeedToShow = false;

    public static void CheckForReviewApp()
    {
        if (PlayerPrefs.GetInt(REVIEW_KEY) == 0)
        {
            ShowReview();
        }
    }

    public static void ShowReview()
    {
        // Set before the popup opens, so dismissing it still stops later prompts.
        PlayerPrefs.SetInt(REVIEW_KEY, 1);

        Notify.OpenPopUp(
            Localize.Instance.GetTextValue(Localize.GetMemberName<String>(() => Messages.rate)),
            Localize.Instance.GetTextValue(Localize.GetMemberName<String>(() => Messages.if_you_like_this_game)),
            TYPE.RATE
        );
    }

    public static void Rate()
    {
        PlayerPrefs.SetInt(REVIEW_KEY, 1);
        Application.OpenURL(CONSTANT.RATE_URL);
    }
}
