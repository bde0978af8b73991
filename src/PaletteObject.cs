/*
 * Palette asset; the scripts here read colors 0 to 4, so five colors are required.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "New Palette", menuName = "Create Palette", order = 5)]
public class PaletteObject : ScriptableObject
{
    public AudioClip themeTune;
    public string paletteName;
    public Color[] colors;
}
