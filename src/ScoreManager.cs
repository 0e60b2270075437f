using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player score: every credit spent on a bingo round or extra ball adds to it (RaffleManager).
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;

    public Text txtScore;
    int score;

    void Awake()
    {
        Instance = this;
    }

    public void AddScore(int a)
    {
        score += a;
        if (txtScore != null)
        {
            txtScore.text = score.ToString();
        }
    }
}
