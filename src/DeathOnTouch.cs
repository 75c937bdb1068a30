/*
 * When this object enters a trigger tagged Spike, it switches the score to its game-over display
 * and reloads the configured level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathOnTouch : MonoBehaviour
{
    [SerializeField]
    private UI_Score Ui_s;

    [Header("Level name")]
    public string levelName;

    void Start()
    {
        // Needs an object named Canvas that carries a UI_Score.
        Ui_s = GameObject.Find("Canvas").GetComponent<UI_Score>();

    }

    void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Spike")
        {
            Debug.Log("Touching spike - trigger");
            Ui_s.ChangeScoreObj();
            SceneManager.LoadScene(levelName);
        }
    }

}
