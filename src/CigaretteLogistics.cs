/*
 * Sets the object's x scale to progress/100 and fades to Level03 once that reaches 0.01, which is
 * progress 1 or less.
 */
using UnityEngine;

public class CigaretteLogistics : MonoBehaviour
{
    public float progress = 100;
	
	// Update is called once per frame
	void Update ()
    {
        gameObject.transform.localScale = new Vector3(progress / 100, 1, 1);

        if (gameObject.transform.localScale.x <= 0.01f)
        {
            FadeUtility.fadeToScene("Level03");
        }
	}
}
