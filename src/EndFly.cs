using UnityEngine;

public class EndFly : MonoBehaviour {
    public bool isFly;
    Vector3 v;
	// Use this for initialization
	void Start () {
        v = transform.position;
	}

    // Update is called once per frame
    void Update () {
        if (isFly) {
            // The prop slides toward a point 3 units left of its start, at 0.03 per frame.
            transform.position = Vector3.MoveTowards(transform.position, v + new Vector3(-3f,0,0),0.03f);
        }
    }
}
