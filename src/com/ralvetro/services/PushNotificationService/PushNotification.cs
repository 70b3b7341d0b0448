/*
 * Shows a reward pop-up for a notification whose data PushNotificationHandler has left in its
 * static fields. On Start the pop-up hides itself, and 0.8 seconds later it shows a pending
 * notification if the current scene allows it; the handler can also call ShowNotification
 * directly. Showing grants the currency amount, copies the title and message, scales the panel up
 * with an overshoot and fades in two overlay images. Hiding plays the animation in reverse and
 * clears the handler's static fields, and isNotificationPopUpOpen records whether the pop-up is
 * up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace com.ralvetro.services.PushNotificationService {
    
    public class PushNotification : MonoBehaviour {

        /// <summary>
        /// Set true in ShowNotification and false in HideNotification, so it turns false at the
        /// start of the closing animation, not at its end.
        /// </summary>
        public static bool isNotificationPopUpOpen;

        [SerializeField]
        private Text UITitle, UIMessage;
        [SerializeField]
        private GameObject components;
        [SerializeField]
        private RectTransform componentRect;
        [SerializeField]
        private GameObject giftBox;
        [SerializeField]
        private GameObject background;
        [SerializeField]
        private Image blackLayerRend, lightRend;
        /// <summary>
        /// A fade lerps all four channels, so the overlays go from transparent black to opaque
        /// white rather than only changing alpha.
        /// </summary>
        private Color invisibleColor = new Color(0f, 0f, 0f, 0f);
        private Color visibleColor = new Color(1f, 1f, 1f, 1f);
        private Vector3 zeroScale = Vector3.zero;
        private Vector3 oneScale = Vector3.one;

        /// <summary>
        /// The first instance to run Awake keeps this slot; later instances leave it unchanged.
        /// </summary>
        public static PushNotification Instance = null;

        void Awake () {
            Instance = (Instance == null) ? this : Instance;
        }

        void Start () {
            DisableComponent();
            // Invoke calls CheckToShow by name, once, so renaming that method breaks this call
            // without a compile error.
            Invoke("CheckToShow", .8f);
        }

        private void DisableComponent() {
            components.SetActive(false);
            giftBox.SetActive(false);
            componentRect.transform.localScale = Vector3.zero;
            background.SetActive(false);
            blackLayerRend.color = invisibleColor;
            lightRend.color = invisibleColor;
        }

        /// <summary>
        /// The pending flag is cleared before showing so that a later check cannot show the same
        /// notification again.
        /// </summary>
        private void CheckToShow() {
            if (PushNotificationHandler.isPushNotificationPending && PushNotificationHandler.IsToShowNow()) {
                PushNotificationHandler.isPushNotificationPending = false;
                ShowNotification();
            }
        }
        
        public void ShowNotification() {
            components.SetActive(true);
            giftBox.SetActive(false);
            background.SetActive(true);
            giftBox.SetActive(true);
            // The currency is granted each time this runs, so every call to ShowNotification pays
            // out the current amount.
            GiveVirtualCurrency();
            UITitle.text = PushNotificationHandler.title;
            UIMessage.text = PushNotificationHandler.message;
            OpenPopUpBox();
            isNotificationPopUpOpen = true;
        }

        /// <summary>
        /// The handler's title, message and amount are cleared at once, while the labels keep their
        /// text through the closing animation.
        /// </summary>
        public void HideNotification() {
            ClosePopUpBox();
            PushNotificationHandler.ResetVariables();
            isNotificationPopUpOpen = false;
        }

        /// <summary>
        /// Scale goes from 0 to 1.2 in 0.2 s, then from 1.2 to 1 in 0.1 s; the 0.3 s fade runs
        /// alongside, so both end together.
        /// </summary>
        private void OpenPopUpBox() {
            DoPopUp(componentRect, zeroScale, oneScale * 1.2f, .2f,
                delegate() {
                    DoPopUp(componentRect, oneScale * 1.2f, oneScale, .1f);
                }
            );

            DoFade(invisibleColor, visibleColor, .3f);
        }
        /// <summary>
        /// Scale goes from 1 to 1.2 in 0.1 s, then from 1.2 to 0 in 0.2 s before the panel and gift
        /// box are deactivated; the background is deactivated separately when the 0.3 s fade ends.
        /// </summary>
        private void ClosePopUpBox() {
            DoPopUp(componentRect, oneScale, oneScale * 1.2f, .1f,
                delegate () {
                    DoPopUp(componentRect, oneScale * 1.2f, zeroScale, .2f,
                        delegate () {
                            components.SetActive(false);
                            giftBox.SetActive(false);
                        }
                    );
                }
            );

            DoFade(visibleColor, invisibleColor, .3f,
                 delegate () {
                     background.SetActive(false);
                 }
            );
        }

        private void DoPopUp(RectTransform rect, Vector3 from, Vector3 to, float time, System.Action callback = null) {
            StartCoroutine(DoingPopUp(rect, from, to, time, callback));
        }
        /// <summary>
        /// Runs one step per frame until the accumulated deltaTime passes time. The last lerped
        /// step usually stops short, so the final assignment sets the exact target; for example,
        /// 0.2 s at 60 fps takes about 13 frames.
        /// </summary>
        IEnumerator DoingPopUp(RectTransform rect, Vector3 from, Vector3 to, float time, System.Action callback = null) {
            rect.transform.localScale = from;
            float t = 0;
            while (t <= time) {
                float percentage = t / time;
                rect.transform.localScale = Vector3.Lerp(from, to, percentage);
                yield return null;
                t += Time.deltaTime;
            }
            rect.transform.localScale = to;
            if (callback != null) callback();
        }

        private void DoFade(Color startColor, Color endColor, float time, System.Action callback = null) {
            StartCoroutine(DoingFade(startColor, endColor, time, callback));
        }
        /// <summary>
        /// Uses the same timing as DoingPopUp, and both images always carry the same colour.
        /// </summary>
        IEnumerator DoingFade(Color startColor, Color endColor, float time, System.Action callback = null) {
            float t = 0;
            while (t <= time) {
                float percentage = t / time;
                blackLayerRend.color = Color.Lerp(startColor, endColor, percentage);
                lightRend.color = Color.Lerp(startColor, endColor, percentage);
                yield return null;
                t += Time.deltaTime;
            }
            blackLayerRend.color = endColor;
            lightRend.color = endColor;
            if (callback != null) callback();
        }

        /// <summary>
        /// Amounts of zero or less grant nothing.
        /// </summary>
        private void GiveVirtualCurrency() {
            if (PushNotificationHandler.amount > 0) {
                CurrencyManager.instance.GiveVirtualCurrency(PushNotificationHandler.amount);
            }
        }

    } // class PushNotification end
} // namespace PushNotificationService ends
