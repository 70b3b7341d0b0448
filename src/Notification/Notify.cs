/*
 * One popup serves errors and rate requests. OpenPopUp fills it, remembers the type and shows it,
 * and needs an awake Notify. OK calls RateApp.Rate only for RATE; both buttons hide it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Notification
{
    public enum TYPE { ERROR, RATE }

    /// <summary>
    /// The game's popup: a title, a message, an OK and a close button.
    /// </summary>
    public class Notify : MonoBehaviour
    {
        public static Notify Instance;
        [SerializeField]
        private GameObject popUp;
        [SerializeField]
        private Text UITitle, UIMessage;
        /// <summary>
        /// Starts as ERROR, so OK before any OpenPopUp only closes.
        /// </summary>
        private TYPE type;

        void Awake()
        {
            Instance = (Instance == null) ? this : Instance;
        }

        public static void OpenPopUp(string title, string message, TYPE type)
        {
            Instance.UITitle.text = title;
            Instance.UIMessage.text = message;
            Instance.type = type;
            Instance.popUp.SetActive(true);
        }

        public void OnClickOk()
        {
            if (type == TYPE.RATE) RateApp.Rate();
            OnClickClose();
        }

        public void OnClickClose()
        {
            popUp.SetActive(false);
        }
    }
}
