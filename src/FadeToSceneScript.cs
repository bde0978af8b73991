/*
 * Runs a one-shot scene transition as a state machine that survives the load: state 0 stretches
 * the fade image over the screen and lowers volume, state 1 loads sceneToLoad, state 2 optionally
 * spawns the player and shrinks the image away, and state 3 removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeToSceneScript : MonoBehaviour
{
    public string sceneToLoad;
    public Image fadeImage;
    public Color fadeColor = Color.black;
    public bool spawnsPlayer;
    public Vector3 spawnPosition;

    public int state = 0;

    public float fadeRate = 0.01f;

    public GameObject playerPrefab;

    private Color fadeCache;

	void Start()
    {
        // Starts flat, with zero height.
        fadeImage.GetComponent<RectTransform>().localScale = new Vector3(1f, 0f, 1);
        fadeImage.color = GameDatabase.currentPalette.colors[4];

        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        switch (state)
        {
            case 0:
                // Volume is 1 minus half the image's y scale, so scale 1.9 gives 0.05 and 2 gives
                // silence.
                AudioListener.volume = Mathf.Clamp(1f - fadeImage.GetComponent<RectTransform>().localScale.y / 2, 0, 1);
                fadeImage.GetComponent<RectTransform>().localScale += (new Vector3(1f,2f,1f) - fadeImage.GetComponent<RectTransform>().localScale) * fadeRate;
                // The target is 2, but easing never reaches it, so 1.9 serves as the end.
                if (fadeImage.GetComponent<RectTransform>().localScale.y >= 1.9f)
                {
                    state = 1;
                }
                break;

            case 1:
                AudioListener.pause = false;
                SceneManager.LoadScene(sceneToLoad);
                FadeUtility.incoming = false;
                state = 2;
                break;

            case 2:
                if (spawnsPlayer)
                {
                    Instantiate(playerPrefab, spawnPosition, Quaternion.identity);
                    spawnsPlayer = false;
                }
                // GameDatabase picks a new palette on load, so the color eases toward the new
                // background.
                fadeImage.color += (GameDatabase.currentPalette.colors[4] - fadeImage.color) * 0.2f;
                AudioListener.volume = Mathf.Clamp(1f - fadeImage.GetComponent<RectTransform>().localScale.y / 2, 0, 1);
                // Aiming below zero lets the eased scale actually cross 0 and end the state.
                fadeImage.GetComponent<RectTransform>().localScale += (new Vector3(1f, -0.2f, 1f) - fadeImage.GetComponent<RectTransform>().localScale) * fadeRate;
                if (fadeImage.GetComponent<RectTransform>().localScale.y <= 0)
                {
                    state = 3;
                }
                break;

            case 3:
                Destroy(gameObject);
                break;

            default:
                Debug.LogError("NOTICE: FADE IS HAVING ISSUES. PLEASE EXAMINE THE SITUATION.");
                Destroy(gameObject);
                break;
        }
    }
}
