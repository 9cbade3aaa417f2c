/*
 * When this object enters a trigger tagged groundTrigger, it turns its own collider into a trigger
 * and destroys itself one second later.
 */
using UnityEngine;

public class BottleControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag.Equals("groundTrigger"))
        {
            // Once the collider is a trigger, the object stops colliding with anything during that
            // remaining second.
            this.gameObject.GetComponent<Collider2D>().isTrigger = true;
            Destroy(this.gameObject, 1f);
            return;
        }
    }
}
