using UnityEngine;

public class BubblePop : MonoBehaviour
{
    [SerializeField]
    AudioController AC;
    Moving_Platform MP;

    // Start is called before the first frame update
    void Start()
    {
        // Expects a scene object named exactly "Audio" carrying an AudioController.
        AC = GameObject.Find("Audio").GetComponent<AudioController>();
        MP = GetComponent<Moving_Platform>();
    }

    // Update is called once per frame
    void Update()
    {
        // popbubble is set by the platform's POP coroutine once its timer has elapsed.
        if (MP.popbubble)
        {
            Debug.Log("Sound play");
            //play sound
            AC.BubblePop();
            enabled = false;
        }

    }    

}
