using UnityEngine;

public class EndFly : MonoBehaviour {
    public bool isFly;
    Vector3 startPos;
	// Use this for initialization
	void Start () {
        startPos = transform.position;
	}

    // Update is called once per frame
    void Update () {
        if (isFly) {
            // The prop slides toward a point 3 units left of its start, at 0.03 per frame.
            transform.position = Vector3.MoveTowards(transform.position, startPos + new Vector3(-3f,0,0),0.03f);
        }
    }
}
