/*
 * Starts OneSignal and turns incoming reward notifications into static state that PushNotification
 * reads. Received and opened notifications both go through ProcessNotification, which acts only
 * when the payload's additional data holds the virtualCurrency key. It then stores the title (or a
 * default), the body and the parsed amount, and either shows the pop-up at once or marks the
 * notification as pending for the pop-up's Start check. The class also tags the player with a
 * skill level taken from the high score.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.ralvetro.services.PushNotificationService {

    public class PushNotificationHandler : MonoBehaviour {

        private const string KEY_VIRTUAL_CURRENCY = "virtualCurrency";
        private const string KEY_COME_BACK = "comeback";
        private const string KEY_TITLE = "title";

        private const string playerType = "playerType";
        private const string beginner = "beginner";
        private const string average = "average";
        private const string expert = "expert";

        public const string defaultNotificationTitle = "CONGRATULATIONS !";

        /// <summary>
        /// IsToShowNow reads SCENE_TO_SHOW_PN through this, so a handler must have run Awake before
        /// that check is made.
        /// </summary>
        public static PushNotificationHandler Instance;
        [SerializeField]
        private string oneSignalId_Android, oneSignalId_Iphone, googleAppId;
        [SerializeField]
        private string SCENE_TO_SHOW_PN;
        [SerializeField]
        private int averageScoreThreshold, expertScoreThreshold;

        public static string message = string.Empty, title = string.Empty;
        public static int amount;
        public static bool titleFromServerAvailable;
        public static bool isPushNotificationPending;

        private Dictionary<string, object> additionalData;

        void Awake () {
            Instance = (Instance == null) ? this : Instance;
        }

        void Start () {
            Init();
        }

        private void Init() {
            // Only the Android id is passed here. With in-focus display set to None, no system
            // alert is shown while the app is in the foreground.
            OneSignal.StartInit(oneSignalId_Android, googleAppId)
                .HandleNotificationOpened(HandleNotificationOpened)
                .HandleNotificationReceived(HandleNotificationReceived)
                .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.None)
                .Settings(new Dictionary<string, bool>() { { "kOSSettingsAutoPrompt", true } })
                .EndInit();
        }

        private void HandleNotificationReceived(OSNotification notification) {
            ProcessNotification(notification.payload);
        }

        private void HandleNotificationOpened(OSNotificationOpenedResult result) {
            ProcessNotification(result.notification.payload);
        }

        /// <summary>
        /// A later notification overwrites the title, message and amount of an earlier one that is
        /// still pending.
        /// </summary>
        private void ProcessNotification(OSNotificationPayload payload) {
            // This stores a reference, so the Clear below also empties the payload's own
            // dictionary.
            additionalData = payload.additionalData;
            if (additionalData != null && additionalData.ContainsKey(KEY_VIRTUAL_CURRENCY)) {
                title = !string.IsNullOrEmpty(payload.title) ? payload.title : defaultNotificationTitle;
                message = payload.body;
                // The value must be a string holding an integer, so "50" gives 50. A value of
                // another type throws at the cast, and non-numeric text makes int.Parse throw.
                amount = int.Parse((string) additionalData[KEY_VIRTUAL_CURRENCY]);

                if (IsToShowNow() && PushNotification.Instance != null) {
                    // This one replaces any pending one, so that is not shown again later.
                    isPushNotificationPending = false;
                    PushNotification.Instance.ShowNotification();
                } else {
                    isPushNotificationPending = true;
                }
            }
            if (additionalData != null) additionalData.Clear();
        }

        /// <summary>
        /// Checks the expert threshold first, so the tiers hold only when it is above the average
        /// one. For example, with thresholds 100 and 500, a score of 600 is tagged expert, 200
        /// average and 50 beginner.
        /// </summary>
        public void SetPlayerExpertise(int highScore) {
            if (highScore >= expertScoreThreshold) {
                OneSignal.DeleteTag(playerType);
                OneSignal.SendTag(playerType, expert);
            } else if (highScore >= averageScoreThreshold) {
                OneSignal.DeleteTag(playerType);
                OneSignal.SendTag(playerType, average);
            } else {
                OneSignal.SendTag(playerType, beginner);
            }
        }

        private void DebugForError() {
            OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.DEBUG, OneSignal.LOG_LEVEL.DEBUG);
        }

        public static void ResetVariables() {
            message = string.Empty;
            title = string.Empty;
            amount = 0;
        }

        /// <summary>
        /// Returns true only in the scene named SCENE_TO_SHOW_PN, and only when the player is
        /// neither in the tutorial nor in gameplay.
        /// </summary>
        public static bool IsToShowNow() {
            if (Application.loadedLevelName == Instance.SCENE_TO_SHOW_PN && !GlobalData.isInTutorial && !GlobalData.isInGamePlay ) {
                return true;
            }
            return false;
        }
    } // class PushNotificationHandler end
} // namespace PushNotificationService end
