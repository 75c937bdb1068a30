/*
 * A collectible that, when a Player-tagged collider enters its trigger, adds one point to UI_Score
 * and destroys itself.
 */
using UnityEngine;

public class Point : MonoBehaviour
{
    [SerializeField]
    private UI_Score Ui_s;

    void Start()
    {
        Ui_s = GameObject.Find("Canvas").GetComponent<UI_Score>();
    }

    void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Player")
        {
            Debug.Log("got 1 point");
            Ui_s.AddScore();
            Destroy(this.gameObject);
        }
    }
}
