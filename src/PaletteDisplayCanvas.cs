/*
 * Shows the current palette's name on a backdrop that slides up from below the screen, waits timer
 * seconds, slides back and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaletteDisplayCanvas : MonoBehaviour
{

    public RectTransform uiTextBackdrop;
    public Text uiText;

    public float timer = 0;

    int m_state;

	// Use this for initialization
	void Start ()
    {
        uiTextBackdrop.position = new Vector3(Screen.width * 0.5f, Screen.height * -0.4f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        uiText.color = GameDatabase.currentPalette.colors[0];
        // Uses the asset's object name, not paletteName.
        uiText.text = "Palette #" + GameDatabase.currentPalette.name;
        // The backdrop is the background color darkened by 0.1 per channel at 40% opacity.
        uiTextBackdrop.gameObject.GetComponent<Image>().color = new Color(GameDatabase.currentPalette.colors[4].r - 0.1f, GameDatabase.currentPalette.colors[4].g - 0.1f, GameDatabase.currentPalette.colors[4].b - 0.1f, 0.4f);

        if (m_state == 0)
        {
            // Moves a fixed 1% of screen height per frame; on a 1080-high screen that is 10.8
            // units, about 40 frames from -432 to within 5 of 0.
            uiTextBackdrop.position += (new Vector3(Screen.width * 0.5f, 0) - uiTextBackdrop.position).normalized * Screen.height * 0.01f;
            if (Mathf.Abs(uiTextBackdrop.position.y) < 5) { m_state = 1; }
        }
        else
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                uiTextBackdrop.position += (new Vector3(Screen.width * 0.5f, Screen.height * -0.4f) - uiTextBackdrop.position).normalized * Screen.height * 0.01f;
                if (Mathf.Abs(Screen.height * -0.4f - uiTextBackdrop.position.y) < 5) { Destroy(gameObject); }
            }
        }
    }
}
