/*
 * Once the player touches this object, it sinks for the rest of its life. When the player leaves
 * contact, the object is destroyed four seconds later.
 */
using UnityEngine;

public class FrameDown : MonoBehaviour {
    private bool isSinking;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isSinking) {
            // The object moves 0.02 world units per frame, not scaled by deltaTime.
            transform.Translate(Vector3.down * 0.02f, Space.World);
        }
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag)) {
            isSinking = true;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag)) {
            Destroy(this.gameObject, 4f);
        }
    }
}
