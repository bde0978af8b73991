using UnityEngine;


public class ClickOnGregRepeatedly : MonoBehaviour
{
    public Transform[] Obfuscate;

    public Transform greg;

    public float progress = 0;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Any 2D collider under the cursor counts, not only greg's.
		if (Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) != null && Input.GetMouseButtonDown(0))
        {
            progress++;
        }

        greg.transform.localScale += (Vector3.one * (progress / 5) - greg.transform.localScale) * 0.2f;

        for (int i = 0; i < Obfuscate.Length; i++)
        {
            // Offsets accumulate across frames; at 25 clicks each step reaches up to 0.5 units per
            // axis.
            Obfuscate[i].localPosition += new Vector3(Random.Range(-progress / 50, progress / 50), Random.Range(-progress / 50, progress / 50));
        }

        if (progress >= 50)
        {
            FadeUtility.fadeToScene("Level05");
        }
    }
}
