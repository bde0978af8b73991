/*
 * Loads the scene named in titleScreen as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SimplePreload : MonoBehaviour {
	public string titleScreen;
	void Start () {
		SceneManager.LoadScene(titleScreen);
	}
}
