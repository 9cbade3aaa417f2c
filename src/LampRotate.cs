using UnityEngine;

public class LampRotate : MonoBehaviour {
    public bool isRotate;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isRotate) {
            // The lamp turns only while it is within 30° of 360, so it stops after tilting about
            // 30°.
            if (360 - transform.eulerAngles.z <= 30f) {
                transform.Rotate(-Vector3.forward * Time.deltaTime * 40, Space.World);
            }
        }
	}
}
