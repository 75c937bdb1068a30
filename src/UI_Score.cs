/*
 * Counts points in score and score_bank and switches the display between the in-game score_text
 * and the game-over scoreGameover_text.
 */
using UnityEngine;
using TMPro;

public class UI_Score : MonoBehaviour
{
    [SerializeField]
    private int score;
    public TMP_Text score_text;
    public TMP_Text scoreGameover_text;

    public int score_bank;

    void Start ()
    {
        score_text.text = "Score: " + 0.ToString();
    }

    public void AddScore()
    {
        score += 1;
        score_bank += 1;
        score_text.text = "Score: " + score.ToString();
        scoreGameover_text.text = "";
    }

    /// <summary>
    /// Shows the final score on the game-over text and blanks the running one, leaving the count
    /// unchanged.
    /// </summary>
    public void ChangeScoreObj()
    {
       score_text.text = "";
       scoreGameover_text.text = "Score: " + score.ToString();
    }
    public void ChangeBackScore()
    {
        score = 0;
        score_bank = 0;
        score_text.text = "Score: " + score.ToString();
        scoreGameover_text.text = "";
    }
}
