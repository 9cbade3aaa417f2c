/*
 * When the player collides with this object, it sets isFly on the PlaneMove component of the
 * assigned plane object.
 */
using UnityEngine;

public class BookCaseControl : MonoBehaviour {
    public GameObject plane;
    // Use this for initialization
    void Start () {
	
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag))
        {
            plane.GetComponent<PlaneMove>().isFly = true;
        }
    }
}
