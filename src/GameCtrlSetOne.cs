using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameCtrlSetOne : MonoBehaviour {

	public GameObject gameCtrl;

	// Use this for initialization
	void Start () {
		// The controller is enabled only if no GameCtrl exists yet, which keeps a second copy from
		// appearing when the scene is reloaded.
		if (GameObject.Find ("GameCtrl") == null) {
			gameCtrl.SetActive (true);
		} 
		else{
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
