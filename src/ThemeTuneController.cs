/*
 * Starts the palette's theme tune at zero volume and raises it each frame.
 */
using UnityEngine;

public class ThemeTuneController : MonoBehaviour {
	void Start () {
		gameObject.GetComponent<AudioSource> ().volume = 0;
		gameObject.GetComponent<AudioSource> ().clip = GameDatabase.currentPalette.themeTune;
		gameObject.GetComponent<AudioSource> ().Play ();
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.GetComponent<AudioSource> ().volume < 1) {
			// The volume rises by 0.01 per frame, so it reaches full in about 100 frames, sooner
			// at high frame rates.
			gameObject.GetComponent<AudioSource> ().volume += 0.01f;
		}
	}
}
