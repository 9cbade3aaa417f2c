using UnityEngine;

public class HatControl : MonoBehaviour {
    Vector3 mzPos;
    bool flag = true;
    bool isRoation = true;
	// Use this for initialization
	void Start () {
        mzPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // The hat tilts only while isRoation is false, which is set by player contact.
        if (isRoation) {
            return;
        }
        if (flag) {
            // Rotation stops once the z angle is at least 30° away from 360, and flag stays false
            // after that.
            if (Mathf.Abs(360 - transform.eulerAngles.z) >= 30f)
            {
                flag = false;
            }
        }
        if (flag)
        {
            transform.Rotate(-Vector3.forward * Time.deltaTime * 50, Space.World);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.transform.tag.Equals("Player")) {
            isRoation = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.tag.Equals("Player")) {
            isRoation = true;
        }
    }

}
