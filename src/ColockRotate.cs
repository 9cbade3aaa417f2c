using UnityEngine;

public class ColockRotate : MonoBehaviour {
    private bool isRotate;
    Rigidbody2D rig;
	// Use this for initialization
	void Start () {
        rig = GetComponent<Rigidbody2D>();
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag)) {
            isRotate = true;
        }
    }

    // Update is called once per frame
    void Update () {
        if (isRotate) {
            // Once the player touches the clock, its spin is reset to -50 every frame, so it keeps
            // turning clockwise.
            rig.angularVelocity = -50;
        }
    }
}
