/*
 * When the player enters this trigger, finds the object tagged secondPlane, starts its Plane
 * flight and destroys that object five seconds later.
 */
using UnityEngine;

public class PlaneTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if ("Player".Equals(collision.transform.tag))
        {
            GameObject g = GameObject.FindWithTag("secondPlane");
            g.GetComponent<Plane>().isFly = true;
            Destroy(g, 5f);
        }
    }
}
