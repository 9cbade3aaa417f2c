/*
 * Each time this object is enabled, mediaObj is shown only when ShowAdType.ggType is 2.
 */
using UnityEngine;

public class ShowGGoBJ : MonoBehaviour {
	public GameObject mediaObj;
	private void OnEnable(){
		if (ShowAdType.ggType == 2) {
			mediaObj.SetActive (true);
		} else {
			mediaObj.SetActive (false);
		}
	}
}
