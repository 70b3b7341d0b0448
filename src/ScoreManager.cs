using UnityEngine; // To access MonoBehaviour class and all Unity APIs
using System.Collections; // To access IEnumerator interface
using UnityEngine.UI; // To access Text class
using System.Linq.Expressions; // To access Expression class

public class ScoreManager : MonoBehaviour
{
	// =============
	// Local Objects
	// =============

	public static int score; // Get or set current score value
	public static int lastScore; // Get or set last game over score value
	/// <summary>
	/// Reads PlayerPrefs on every access and returns 0 when nothing is saved yet.
	/// </summary>
	public static int highScore // Get saved high score value
	{
		get { return PlayerPrefs.GetInt(CONSTANT.KEY_HS); }
	}


	public GameObject UIBestScorePercentageParent;
	public Image UIBestScoreLoadingBar;
	public Text UIBestScore;

	public GameObject UIPopUpPercentageParent;
	public Image UIPopUpPercentageBG;
	public Text UIPopUpPercentageText;

	public GameObject UIPopUpNewRecordParent;
	public Image UIPopUpNewRecordBG;
	public Text UIPopUpNewRecordText;

	public Text UIGamePlayScore; // Score UI text in game play UI
	public Text UIGameOverScore; // Score UI text in game over UI
	public Text UIGameOverHighScore; // Best UI text in game over UI

	public float meter;

	int lastPercentage;
	public static bool isToShow50PlusOffer;

	public static ScoreManager Instance = null; // Class instance

	void Awake()
	{

		// Do we need to create a new instance?
		if (Instance == null)
		{
			Instance = this;
		}

	}

	void Start()
	{
		SetScoreToGameOverUI(); // Initialize game over score text
	}

	public void UpdateScore()
	{

		if (GlobalData.isInGamePlay && !GlobalData.isInGameOver)
		{
			// Distance grows with forward speed and frame time; at speed 10 for one second, meter
			// rises by 2.
			meter += Time.deltaTime * GamePlay.current.player.forwardSpeed / 5;
			score = (int)meter;
			UIGamePlayScore.text = score.ToString(); // Display current score value
		}


		if (UIBestScorePercentageParent.activeSelf)
		{
			// Dividing by highScore + 1 avoids a zero divisor when no best is saved, and the bar
			// reaches 100 only once score passes the saved best; with a best of 99, 50 meters
			// gives 50%.
			int percentage = (int)CMath.GetPercentage(score, highScore + 1);
			UIBestScoreLoadingBar.fillAmount = percentage / 100f;

			if (percentage == 25 || percentage == 50 || percentage == 75 || percentage == 100)
			{
				// Each milestone pops up once per run, since lastPercentage only rises;
				// percentages between the four marks fill the bar but show nothing.
				if (percentage > lastPercentage)
				{
					lastPercentage = percentage;
					if (percentage >= 100)
						StartCoroutine(ShowPercentagePopUp(Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.new_record)), UIPopUpNewRecordParent, UIPopUpNewRecordText, UIPopUpNewRecordBG));
					else
						StartCoroutine(ShowPercentagePopUp(percentage + "%", UIPopUpPercentageParent, UIPopUpPercentageText, UIPopUpPercentageBG));
				}
			}
		}
	} // Increase score value

	IEnumerator ShowPercentagePopUp(string text, GameObject parent, Text t, Image i)
	{
		parent.SetActive(true);
		t.gameObject.SetActive(true);
		i.gameObject.SetActive(true);
		t.text = text;

		StartCoroutine(Actions.MoveTo(parent, new Vector2(0, -20), 0.2f));

		StartCoroutine(Actions.FadeTo(i, 1.5f, 0.2f));

		yield return PV.P2;


		StartCoroutine(Actions.MoveTo(parent, Vector2.zero, 0.2f));


		yield return PV.S1;

		StartCoroutine(Actions.MoveTo(parent, new Vector2(0, 20), 0.2f));


		yield return PV.P2;



		StartCoroutine(Actions.MoveTo(parent, new Vector2(0, 100), 0.2f));
		// After a new record the best-score bar is moved off screen along with the pop-up.
		if (parent == UIPopUpNewRecordParent)
			StartCoroutine(Actions.MoveTo(UIBestScorePercentageParent, new Vector2(0, 200), 0.2f));

		StartCoroutine(Actions.FadeTo(i, 0, 0.2f));

		yield return PV.P2;

		t.gameObject.SetActive(false);
		i.gameObject.SetActive(false);
		parent.SetActive(false);
	}


	public void IncreaseScore()
	{
		UIGamePlayScore.gameObject.transform.localScale = PV.V_1_1_1;
	}

	public void SaveHighScore()
	{
		int hs_saved = PlayerPrefs.GetInt(CONSTANT.KEY_HS);
		// Only a strictly higher score is saved and sent to the leaderboard; equal scores change
		// nothing.
		if (score > hs_saved)
		{
			PlayerPrefs.SetInt(CONSTANT.KEY_HS, score); // Update high score value
			// The celebration is skipped when the saved best was zero, so a first run sets a
			// record quietly.
			if (hs_saved > 0)
				ContextMenu.Instance.ShowBestScoreCelebration();

			SocialService.SetScore(score);
			hs_saved = score;
		}

		UIGameOverHighScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.best)) + " " + hs_saved;
		UIBestScore.text = hs_saved.ToString();


	} // Save high score value

	public void SetScoreToGameOverUI()
	{
		UIGameOverScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.score)) + " " + GetLastScore();
	} // Update game over score text

	public static void SaveLastScore()
	{
		PlayerPrefs.SetInt("lastScore", score);
	} // Save last score value

	public static int GetLastScore()
	{
		return PlayerPrefs.GetInt("lastScore");
	}
	public static void GiveCurrency()
	{

		IStore.Give("vc", 1);
	}

	public static bool IsScored50FirstTime()
	{
		int is_scored_50 = PlayerPrefs.GetInt("score_manager_is_scored");

		// The offer flag is set only while the saved marker is still zero; SetFlagTo50 writes 1 so
		// later runs return false.
		if (is_scored_50 == 0 && score >= 50)
		{
			isToShow50PlusOffer = true;
			return true;
		}
		else return false;
	}

	public static void SetFlagTo50()
	{
		isToShow50PlusOffer = false;
		PlayerPrefs.SetInt("score_manager_is_scored", 1);
	}
} // End of class ScoreManager
