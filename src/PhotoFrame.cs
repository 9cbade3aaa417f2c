/*
 * On player contact, turns off the hinge motor, then one second later makes the box collider a
 * trigger so it stops blocking.
 */
using UnityEngine;

public class PhotoFrame : MonoBehaviour {
    public HingeJoint2D hin;
    public BoxCollider2D box;
    // Use this for initialization
    void Start () {
	
	}
	
	private void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag)) {
            hin.useMotor = false;
            Invoke("setTrigger",1);
        }
    }

    private void setTrigger()
    {
        box.isTrigger = true;
    }
}
