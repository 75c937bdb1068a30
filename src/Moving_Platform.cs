/*
 * Moves this platform to and fro along points at start_speed and turns back at each end. While
 * ParentPlatform reports the player on it, the platform plays the bubble animation, switches to
 * end_speed and starts POP. After timer seconds POP sets popbubble, which BubblePop reads to play
 * the sound, and two seconds later it destroys the platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Moving_Platform : MonoBehaviour
{
    [Header("Refs")]
    ParentPlatform pp;
    public Bubble_Animation BA;


    public float start_speed;
    public float end_speed;
    public int startPoint;
    public Transform[] points;
    public Transform point_B;
    [Space]
    [Header("Basic Moving")]
    public bool canMove = true;
    int i;
    public bool reverse;

    [Space]
    [Header("If Player is on")]
    public bool Player_On;
    public int timer;
    public bool popbubble;

    void Start()
    {
        pp = GetComponent<ParentPlatform>();
        BA = GetComponentInChildren<Bubble_Animation>();
        // startPoint must be a valid index into points, and point_B must already be assigned,
        // because Start does not set it.
        transform.position = points[startPoint].position;
        i = startPoint;

        Player_On = false ;
    }

    // Update is called once per frame
    void Update()
    {
        // Arriving within 0.01 units of point_B advances index i and makes points[i] the next point_B.
        if (Vector3.Distance(transform.position, point_B.position) < 0.01f)
        {
            // Example with three points: i goes 0, 1, 2, then reverse turns on and it goes 1, 0,
            // then forward again.
            if (i == points.Length - 1)
            {
                reverse = true;
                i--;
            }
            else if(i == 0)
            {
                reverse = false;
                i++;
            }

            else if(reverse)
            {
                i--;
            }

            else
            {
                i++;
            }
            point_B = points[i];
        }

        if (canMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, point_B.position, start_speed * Time.deltaTime);
        }
        
        if (Player_On)
        {
            BA.AnimationCall();
            start_speed = end_speed;
            // This runs on every frame while Player_On holds, so each such frame starts its own
            // POP coroutine.
            StartCoroutine(POP());
        }

    }

    IEnumerator POP()
    {
        yield return new WaitForSeconds(timer);
        popbubble = true;
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }

}
