/*
 * Menu button that wobbles and grows while the cursor is over it and, on click, either fades to
 * playScene or quits.
 */
using UnityEngine;

public class MainMenuButtons : MonoBehaviour
{
    public enum buttonType
    {
        play, exit
    };

    public buttonType buttonMode;

    public string playScene;

    public bool chosen = false;

	// Update is called once per frame
	void Update ()
    {
        // chosen is updated at the end of Update, so hover and clicks here use the previous
        // frame's result.
        if (chosen)
        {
            // Swings up to 10 degrees each way and eases toward 1.5 times scale.
            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.Euler(0, 0, Mathf.Sin(Time.time * 3) * 10), 0.1f);
            gameObject.transform.localScale += (Vector3.one * 1.5f - gameObject.transform.localScale) * 0.2f;
            if (Input.GetMouseButtonDown(0))
            {
                Engage();
            }
        }
        else
        {
            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.identity, 0.1f);
            gameObject.transform.localScale += (Vector3.one - gameObject.transform.localScale) * 0.2f;
        }

        Collider2D[] overlaps = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (overlaps.Length > 0)
        {
            bool overlappingSelf = false;
            for (int i = 0; i < overlaps.Length; i++)
            {
                if (overlaps[i].gameObject == gameObject) { overlappingSelf = true; }
            }
            // Chosen only when one of the colliders at the cursor belongs to this object;
            // overlapping buttons can each be chosen.
            chosen = overlappingSelf;
        }
        else
        {
            chosen = false;
        }
    }

    /// <summary>
    /// Public, so it can also be triggered from outside the hover check.
    /// </summary>
    public void Engage()
    {
        switch (buttonMode)
        {
            case buttonType.play:
                FadeUtility.fadeToScene(playScene);
                break;

            case buttonType.exit:
                Application.Quit();
                break;
        }
    }
}
