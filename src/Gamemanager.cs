/*
 * Checks the keyboard each frame: R reloads the configured level and resets the score, and holding
 * Escape quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gamemanager : MonoBehaviour
{
    [Header("Level name")]
    public string levelName;

    [Header("Score")]
    [SerializeField]
    private UI_Score Ui_s;

    void Start()
    {
        Ui_s = GameObject.Find("Canvas").GetComponent<UI_Score>();

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(levelName);
            // LoadScene finishes on a later frame, so Ui_s can still be used here.
            Ui_s.ChangeBackScore();
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
