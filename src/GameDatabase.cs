/*
 * Keeps a persistent palette deck: each load draws a palette without replacement, shows the
 * palette display, sets the camera background to color 4, and recolors every object tagged first
 * to fifth with colors 0 to 4. When the deck runs out, the used palettes become the deck again.
 * Escape quits.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDatabase : MonoBehaviour
{
    public GameObject paletteDisplayPrefab;

    /// <summary>
    /// Read through the class by other scripts, such as the fade and the palette display.
    /// </summary>
    public static PaletteObject currentPalette;

    /// <summary>
    /// One-based index into newPalettes; -1 or 0 means a random pick.
    /// </summary>
    public int paletteOverride = -1;

    [Space]
    public List<PaletteObject> newPalettes;
    public List<PaletteObject> oldPalettes;

	// Use this for initialization
	void Start ()
    {
        DontDestroyOnLoad(gameObject);
        ChoosePalette();
        Instantiate(paletteDisplayPrefab);
        Camera.main.backgroundColor = currentPalette.colors[4];
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    /// <summary>
    /// Runs on later scene loads, repeating the Start work for the new scene.
    /// </summary>
    void OnLevelWasLoaded()
    {
        ChoosePalette();
        Instantiate(paletteDisplayPrefab);
        Camera.main.backgroundColor = currentPalette.colors[4];
    }

    void ChoosePalette()
    {
        if (newPalettes.Count > 0)
        {
            int random = Random.Range(0, newPalettes.Count);
            // Example: override 3 with five new palettes picks index 2; since the pick is then
            // removed, the same override names a different palette next time.
            if (paletteOverride != -1 && paletteOverride != 0 && paletteOverride <= newPalettes.Count)
            {
                random = paletteOverride - 1;
            }
            currentPalette = newPalettes[random];
            oldPalettes.Add(newPalettes[random]);

            newPalettes.RemoveAt(random);
        }
        else
        {
            // Swaps the used list in as the deck and starts a fresh used list, then draws again;
            // at least one palette must exist in total.
            newPalettes = oldPalettes;
            oldPalettes = new List<PaletteObject>();

            ChoosePalette();
        }

        // Includes inactive objects, so hidden ones get recolored too.
        GameObject[] objs = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
        for (int i = 0; i < objs.Length; i++)
        {
            switch (objs[i].tag)
            {
                case "first":
                    // A SpriteRenderer takes precedence; TextMesh is colored only when no sprite
                    // renderer is present.
                    if (objs[i].GetComponent<SpriteRenderer>() != null) { objs[i].GetComponent<SpriteRenderer>().color = currentPalette.colors[0]; }
                    else if (objs[i].GetComponent<TextMesh>() != null) { objs[i].GetComponent<TextMesh>().color = currentPalette.colors[0]; }
                    break;

                case "second":
                    if (objs[i].GetComponent<SpriteRenderer>() != null) { objs[i].GetComponent<SpriteRenderer>().color = currentPalette.colors[1]; }
                    else if (objs[i].GetComponent<TextMesh>() != null) { objs[i].GetComponent<TextMesh>().color = currentPalette.colors[1]; }
                    break;

                case "third":
                    if (objs[i].GetComponent<SpriteRenderer>() != null) { objs[i].GetComponent<SpriteRenderer>().color = currentPalette.colors[2]; }
                    else if (objs[i].GetComponent<TextMesh>() != null) { objs[i].GetComponent<TextMesh>().color = currentPalette.colors[2]; }
                    break;

                case "fourth":
                    if (objs[i].GetComponent<SpriteRenderer>() != null) { objs[i].GetComponent<SpriteRenderer>().color = currentPalette.colors[3]; }
                    else if (objs[i].GetComponent<TextMesh>() != null) { objs[i].GetComponent<TextMesh>().color = currentPalette.colors[3]; }
                    break;

                case "fifth":
                    if (objs[i].GetComponent<SpriteRenderer>() != null) { objs[i].GetComponent<SpriteRenderer>().color = currentPalette.colors[4]; }
                    else if (objs[i].GetComponent<TextMesh>() != null) { objs[i].GetComponent<TextMesh>().color = currentPalette.colors[4]; }
                    break;
            }
        }
    }
}
