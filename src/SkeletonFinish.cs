/*
 * Starts a fade to Level11 when a collider with the chosen tag enters this trigger.
 */
using UnityEngine;


public class SkeletonFinish : MonoBehaviour {

	public string tagToSearch;

	void OnTriggerEnter (Collider other) {
		if (other.tag == tagToSearch) {
			FadeUtility.fadeToScene("Level11");
		}

	}
}
