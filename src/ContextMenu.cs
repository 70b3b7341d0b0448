/*
 * Keeps the first awake instance and shows its assigned best-score celebration object on request.
 */
using UnityEngine;

public class ContextMenu : MonoBehaviour
{
    public static ContextMenu Instance;
    [SerializeField]
    private GameObject bestScoreCelebration;

    void Awake()
    {
        Instance = (Instance == null) ? this : Instance;
    }

    public void ShowBestScoreCelebration()
    {
        bestScoreCelebration.SetActive(true);
    }
}
