using UnityEngine;

public class BoardMove : MonoBehaviour {
    int direction = 1;
	// Use this for initialization
	void Start () {

	}

    // Update is called once per frame
    void Update () {
        
        // The board bounces between world y 0 and 3 at 1 unit per second.
        if (transform.position.y >= 3f) {
            direction = -1;
        }

        if (transform.position.y <= 0) {
            direction = 1;
        }
        transform.position += new Vector3(0, Time.deltaTime * direction, 0);
    }
}
