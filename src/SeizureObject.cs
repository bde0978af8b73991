using UnityEngine;

public class SeizureObject : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// Each axis gets a new scale from 0.7 to 1.4 every frame.
		gameObject.transform.localScale = new Vector3 (Random.Range (0.7f,1.4f), Random.Range (0.7f,1.4f), Random.Range (0.7f, 1.4f));
	}
}
