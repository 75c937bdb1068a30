/*
 * Turns on the Animator's PlayerOnBubble flag once a platform reports the player aboard.
 */
using UnityEngine;

public class Bubble_Animation : MonoBehaviour
{
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void AnimationCall()
    {
     

        anim.SetBool("PlayerOnBubble", true);
    }

}
