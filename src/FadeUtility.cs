/*
 * Starts a fade into another scene by creating the FadeCanvas prefab from Resources and filling in
 * its FadeToSceneScript with the scene name and any speed, colour or spawn position given. Each
 * fadeToScene overload sets only the fields it takes, so the rest keep the prefab's values. They
 * share the static incoming flag, and while it is true every call returns without creating another
 * canvas.
 */
using UnityEngine;

public class FadeUtility : MonoBehaviour {

	/// <summary>
	/// Shared by all overloads and read through fadeExists. The code here sets it but never clears
	/// it.
	/// </summary>
	public static bool incoming;

	//Preload method with color data and spawning
	public static void fadeToScene(string sceneName, float fadeSpeed, Color fadeColor, Vector3 spawnPosition){
		if (!incoming) {
			// The path is looked up under a Resources folder, and the prefab must carry a
			// FadeToSceneScript component.
			GameObject fade = (GameObject)Instantiate (Resources.Load ("Prefabs/FadeCanvas"), Vector3.zero, Quaternion.identity);
			FadeToSceneScript fadeScript = fade.GetComponent<FadeToSceneScript>();
			fadeScript.fadeRate = fadeSpeed;
			fadeScript.fadeColor = fadeColor;
			fadeScript.sceneToLoad = sceneName;
			// spawnsPlayer is set only by the overloads that take a spawnPosition.
			fadeScript.spawnsPlayer = true;
			fadeScript.spawnPosition = spawnPosition;
			incoming = true;
		}
	}
	//Preload method with no spawning
	public static void fadeToScene(string sceneName, float fadeSpeed, Color fadeColor){
		if (!incoming) {
			GameObject fade = (GameObject)Instantiate (Resources.Load ("Prefabs/FadeCanvas"), Vector3.zero, Quaternion.identity);
			FadeToSceneScript fadeScript = fade.GetComponent<FadeToSceneScript>();
			fadeScript.fadeRate = fadeSpeed;
			fadeScript.fadeColor = fadeColor;
			fadeScript.sceneToLoad = sceneName;
			// Without a spawn position, spawnsPlayer keeps the prefab's value.
			incoming = true;
		}
	}

	//Preload method with no color data and spawning
	public static void fadeToScene(string sceneName, float fadeSpeed){
		if (!incoming) {
			GameObject fade = (GameObject)Instantiate (Resources.Load ("Prefabs/FadeCanvas"), Vector3.zero, Quaternion.identity);
			FadeToSceneScript fadeScript = fade.GetComponent<FadeToSceneScript>();
			fadeScript.fadeRate = fadeSpeed;
			fadeScript.sceneToLoad = sceneName;
			incoming = true;
		}
	}
	//Preload method standard
	public static void fadeToScene(string sceneName){
		if (!incoming) {
			GameObject fade = (GameObject)Instantiate (Resources.Load ("Prefabs/FadeCanvas"), Vector3.zero, Quaternion.identity);
			FadeToSceneScript fadeScript = fade.GetComponent<FadeToSceneScript>();
			fadeScript.sceneToLoad = sceneName;
			incoming = true;
		}
	}
	//Preload method with spawnPosition
	public static void fadeToScene(string sceneName, Vector3 spawnPosition){
		if (!incoming) {
			GameObject fade = (GameObject)Instantiate (Resources.Load ("Prefabs/FadeCanvas"), Vector3.zero, Quaternion.identity);
			FadeToSceneScript fadeScript = fade.GetComponent<FadeToSceneScript>();
			fadeScript.sceneToLoad = sceneName;
			fadeScript.spawnsPlayer = true;
			fadeScript.spawnPosition = spawnPosition;
			incoming = true;
		}
	}

	/// <summary>
	/// Reports whether a fade has been requested, using the same flag that blocks new fades.
	/// </summary>
	public static bool fadeExists(){
		return incoming;
	}
}
