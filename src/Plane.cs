using UnityEngine;

public class Plane : MonoBehaviour {
    public bool isFly;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isFly) {
            transform.position += new Vector3(-Time.deltaTime * 2, 0, 0);
            // Calling Destroy every frame only schedules removal about 5 s after flying starts.
            Destroy(this.gameObject, 5f);
        }
	}
}
