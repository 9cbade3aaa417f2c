/*
 * On player contact, starts a coroutine that sets the angular velocity to -50 every frame and
 * never ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodRotate : MonoBehaviour {
    public Rigidbody2D rig;
	// Use this for initialization
	void Start () {
	
	}
	

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag))
        {
            // Each new contact starts another coroutine, and every one of them writes the same
            // value.
            StartCoroutine(Rotate());
        }
    }

    IEnumerator Rotate()
    {
        while (true) {
            yield return 1;
            rig.angularVelocity = -50;
        }
    }
}
