/*
 * Logs the name of whatever the ball hits. Hitting the object named "Platform (8)" gives an upward
 * impulse and a success haptic, and any other hit gives a medium haptic.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Ball demo script.
/// </summary>
public class BallScript : MonoBehaviour
{
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
        Debug.Log(collision.gameObject.name);
        if (collision.gameObject.name=="Platform (8)")
        {
            // Adds an impulse of 20 straight up once per contact. The return after it means only
            // the success haptic plays.
            this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 20), ForceMode2D.Impulse);
            HapticFeedback.DoHaptic(HapticFeedback.NotificationType.Success);
            return;
        }
     HapticFeedback.DoHaptic( HapticFeedback.HapticForce.Medium);
	}
}
