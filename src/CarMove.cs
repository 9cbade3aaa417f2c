/*
 * The first time the player touches this object, a coroutine starts that slides it to 4.5 units
 * right of its start position, moving at most 0.04 units per frame, and then stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarMove : MonoBehaviour {


   
	Vector3 startPos;
	/// <summary>
	/// This flag is set once and never cleared, so the slide happens at most once.
	/// </summary>
	bool moving;
	// Use this for initialization
	void Start () {
	
		startPos = transform.position;
	}
	

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag) && !moving) {
            moving = true;
            StartCoroutine(move());
        }
    }
	IEnumerator move()
    {
		while (true) {
			// Waits one frame between steps.
			yield return 1;
			transform.position = Vector3.MoveTowards(transform.position, startPos + new Vector3(4.5f, 0, 0), 0.04f);
			// MoveTowards returns the target itself once the target is within one step, so this
			// comparison ends the loop.
			if (transform.position == startPos + new Vector3(4.5f, 0, 0)) {
				break;
			}
		}
        
    }
}
