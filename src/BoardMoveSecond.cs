using UnityEngine;

public class BoardMoveSecond : MonoBehaviour {
    Vector3 vec;
    int i = 1;
	// Use this for initialization
	void Start () {
        vec = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // This board bounces between its starting y and 3 units above it.
        if (transform.position.y >= vec.y + 3) {
            i = -1;
        }

        if (transform.position.y <= vec.y) {
            i = 1;
        }
        transform.position += new Vector3(0, Time.deltaTime * i, 0);
    }
}
