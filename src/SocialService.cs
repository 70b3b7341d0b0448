/*
 * Reports a score to CONSTANT.LEADERBOARD_ID, ignoring the success flag.
 */
using UnityEngine;

public static class SocialService
{
    public static void SetScore(int score)
    {
        Social.ReportScore(score, CONSTANT.LEADERBOARD_ID, success => { });
    }
}
