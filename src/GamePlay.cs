/*
 * Takes the latest awake instance as current and updates ScoreManager's score every frame.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour
{
    public static GamePlay current;
    public Player player;

    void Awake()
    {
        current = this;
    }

    void Update()
    {
        ScoreManager.Instance.UpdateScore();
    }
}
