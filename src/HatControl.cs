using UnityEngine;

public class HatControl : MonoBehaviour {
    Vector3 startPos;
    bool canTilt = true;
    bool isResting = true;
	// Use this for initialization
	void Start () {
        startPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // The hat tilts only while isResting is false, which is set by player contact.
        if (isResting) {
            return;
        }
        if (canTilt) {
            // Rotation stops once the z angle is at least 30° away from 360, and canTilt stays false
            // after that.
            if (Mathf.Abs(360 - transform.eulerAngles.z) >= 30f)
            {
                canTilt = false;
            }
        }
        if (canTilt)
        {
            transform.Rotate(-Vector3.forward * Time.deltaTime * 50, Space.World);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.transform.tag.Equals("Player")) {
            isResting = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.tag.Equals("Player")) {
            isResting = true;
        }
    }

}
