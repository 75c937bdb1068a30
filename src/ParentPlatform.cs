/*
 * Copies whether a Player-tagged collider is inside this platform's trigger into
 * Moving_Platform.Player_On.
 */
using UnityEngine;

public class ParentPlatform : MonoBehaviour
{
    Moving_Platform MP;

    // Start is called before the first frame update
    void Start()
    {
        MP = GetComponent<Moving_Platform>();
        
    }

    void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Player")
        {
            MP.Player_On = true;
            Debug.Log("Fused");
        }
    }

    /// <summary>
    /// Leaving clears the flag, but POP coroutines that have already started keep running.
    /// </summary>
    void OnTriggerExit(Collider target)
    {
        if (target.tag == "Player")
        {
            MP.Player_On = false;
            Debug.Log("unFused");
        }
    }
}
