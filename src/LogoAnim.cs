using UnityEngine;

/// <summary>
/// This component has no behaviour and only marks the object.
/// </summary>
public class LogoAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
