/*
 * Kicks a ball on a fixed cycle. After a 2-second delay, every 7 seconds the ball is made
 * physical, reset to its local origin and pushed up and to the left. A coroutine waits for it to
 * pass x = -1.85, then pushes it back up and to the right and makes it kinematic 1.5 seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class FootBallHit : MonoBehaviour 
{
     [SerializeField]
    private Rigidbody rbBall;

    float interval = 7f;

    IEnumerator Start () {
        rbBall.isKinematic = true;
        yield return new WaitForSeconds(2f);
        while (true)
        {
            yield return new WaitForSeconds(interval);
            BallMove();
        }
    }

    void BallMove()
    {
        rbBall.isKinematic = false;
        rbBall.gameObject.transform.localPosition = Vector2.zero;
        rbBall.AddForce(new Vector2(-240, 240));
        StartCoroutine("bounceBall");
    }

    IEnumerator bounceBall()
    {
        while (true) {
            if(rbBall.gameObject.transform.localPosition.x < -1.85f)
            {
                // Clearing the velocity first means the rebound comes only from the new force.
                rbBall.velocity = Vector2.zero;
                rbBall.AddForce(new Vector2(100, 80));
                Invoke("StopBall",1.5f);
                yield break;
            }
            yield return null;
        }
        
    }

    void StopBall()
    {
        rbBall.isKinematic = true;
    }
}
