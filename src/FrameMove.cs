/*
 * Acts as a conveyor. While the player stays inside this trigger, the player's horizontal velocity
 * is set to 2 every frame, and its vertical velocity is kept.
 */
using UnityEngine;

public class FrameMove : MonoBehaviour {
    GameObject playerObj;
    private Rigidbody2D rig;
    private bool isInside;
	// Use this for initialization
	void Start () {
        // The player is looked up only once. If none is found, Update never changes any velocity.
        playerObj = GameObject.FindWithTag("Player");
        if (playerObj != null) {
            rig = playerObj.GetComponent<Rigidbody2D>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isInside && playerObj!=null) {
            rig.velocity = new Vector2(2, rig.velocity.y);
        }
	}

    /// <summary>
    /// Stay sets the flag on every physics step and Exit clears it, so the push lasts only while
    /// the player overlaps the trigger.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if ("Player".Equals(collision.transform.tag)) {
            isInside = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if ("Player".Equals(collision.transform.tag))
        {
            isInside = false;
        }
    }
}
