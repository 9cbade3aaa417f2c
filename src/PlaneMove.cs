using UnityEngine;

public class PlaneMove : MonoBehaviour {
    public bool isFly;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isFly) {
            // Calling Destroy every frame only schedules removal about 5 s after flying starts.
            transform.position += new Vector3(-Time.deltaTime * 2, 0, 0);
            Destroy(this.gameObject, 5f);
        }
    }
}
