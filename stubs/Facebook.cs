// Stand-in for the Facebook SDK: no sign-in service or network here. One local player logs in;
// scores and app requests are answered from memory (a test or the example may add a friend's
// request); offline makes every call fail as with no network.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AppRequest
    {
        public string objectId;
    }

    public static class FB
    {
        public static bool offline;
        public static Dictionary<string, int> scores = new Dictionary<string, int>();
        public static List<AppRequest> requests = new List<AppRequest>();

        public static void LogIn(Action<bool> callback) { callback(!offline); }
        public static void LogOut() { }

        public static void GetScores(Action<Dictionary<string, int>> callback)
        {
            callback(offline ? null : new Dictionary<string, int>(scores));
        }

        public static void GetRequests(Action<List<AppRequest>> callback)
        {
            callback(offline ? null : new List<AppRequest>(requests));
        }

        public static void DeleteRequest(AppRequest request) { if (!offline) requests.Remove(request); }

        public static void SendRequest(string objectId, Action<bool> callback) { callback(!offline); }

        public static void Share(string link, string image, Action<bool> callback) { callback(!offline); }
    }
}
