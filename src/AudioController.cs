using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioSource pop_sound;
	
	// Start is called before the first frame update
	void Start()
    {

    }

    /// <summary>
    /// Plays the pop clip; BubblePop calls this on the object named "Audio".
    /// </summary>
    public void BubblePop()
    {
        pop_sound.Play();
    }
}
