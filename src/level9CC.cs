using UnityEngine;

public class level9CC : MonoBehaviour {

    bool isMoving = false;

	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (isMoving)
        {
            transform.position += new Vector3(2f * Time.deltaTime, 0, 0);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger at all sends this object right at 2 units per second.
        isMoving = true;
    }
}
