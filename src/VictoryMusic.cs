/*
 * At start, plays the first clip in music through the attached AudioSource, but only if
 * victoryObjUI is assigned.
 */
using UnityEngine;

public class VictoryMusic : MonoBehaviour {
    public GameObject victoryObjUI;
    public AudioClip[] music;
    // Use this for initialization
    void Start () {
        if (victoryObjUI) {
            GetComponent<AudioSource>().clip = music[0];
            GetComponent<AudioSource>().Play();
        }
	}
}
