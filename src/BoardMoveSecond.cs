using UnityEngine;

public class BoardMoveSecond : MonoBehaviour {
    Vector3 startPos;
    int direction = 1;
	// Use this for initialization
	void Start () {
        startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // This board bounces between its starting y and 3 units above it.
        if (transform.position.y >= startPos.y + 3) {
            direction = -1;
        }

        if (transform.position.y <= startPos.y) {
            direction = 1;
        }
        transform.position += new Vector3(0, Time.deltaTime * direction, 0);
    }
}
