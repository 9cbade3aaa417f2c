using UnityEngine;

public class BoardMove : MonoBehaviour {
    int i = 1;
	// Use this for initialization
	void Start () {

	}

    // Update is called once per frame
    void Update () {
        
        // The board bounces between world y 0 and 3 at 1 unit per second.
        if (transform.position.y >= 3f) {
            i = -1;
        }

        if (transform.position.y <= 0) {
            i = 1;
        }
        transform.position += new Vector3(0, Time.deltaTime * i, 0);
    }
}
