/*
 * Plays a scripted dialogue: heads ease from their first location to their second, each line types
 * out at textSpeed characters per frame while its speaker talks, and a click moves on. After the
 * last line everything eases back and the scene fades to levelToLoad.
 */
using UnityEngine;

public class ConversationManager : MonoBehaviour
{
    public string[] conversationTexts;
    [Tooltip("Uncheck for left, check for right.")]
    public bool[] talkOrder;

    [Space]
    public TextMesh text;
    public TalkingHead leftHead;
    public TalkingHead rightHead;

    public int progress = 0;

    public string levelToLoad;

    [Space]
    public Transform[] locationsLeft;
    public Transform[] locationsRight;

    [Space]
    public float tempPos = 0;
    public float textSpeed;

    public bool end;

	// Use this for initialization
	void Start ()
    {
        text.transform.localScale = Vector3.zero;
        leftHead.gameObject.transform.position = locationsLeft[0].position;
        rightHead.gameObject.transform.position = locationsRight[0].position;
    }

    // Update is called once per frame
    void Update ()
    {
        if (progress < conversationTexts.Length)
        {
            // Closes 5% of the gap each frame, so the text approaches scale 0.015.
            text.transform.localScale += (Vector3.one * 0.015f - text.transform.localScale) * 0.05f;
            leftHead.gameObject.transform.position += (locationsLeft[1].position - leftHead.gameObject.transform.position) * 0.05f;
            rightHead.gameObject.transform.position += (locationsRight[1].position - rightHead.gameObject.transform.position) * 0.05f;

            if (tempPos < conversationTexts[progress].Length)
            {
                if (talkOrder[progress])
                {
                    rightHead.talking = true;
                    leftHead.talking = false;
                }
                else
                {
                    leftHead.talking = true;
                    rightHead.talking = false;
                }

                string temp = string.Empty;
                tempPos += textSpeed;
                // Example: textSpeed 0.4 gives tempPos 1.6 after four frames, so two characters
                // show; the cap stops the index passing the line's end.
                int shown = Mathf.Min(Mathf.RoundToInt(tempPos), conversationTexts[progress].Length);
                for (int i = 0; i < shown; i++)
                {
                    temp += conversationTexts[progress][i];
                }
                text.text = temp;
            }
            else
            {
                rightHead.talking = false;
                leftHead.talking = false;
            }

            // A click advances even while the line is still typing, skipping its remainder.
            if (Input.GetMouseButtonDown(0))
            {
                tempPos = 0;
                progress++;
            }
        }
        else
        {
            if (end)
            {
                Application.Quit();
            }
            // Called on every frame past the last line, while the exit easing below keeps running.
            FadeUtility.fadeToScene(levelToLoad);

            text.transform.localScale += (Vector3.zero - text.transform.localScale) * 0.05f;
            leftHead.gameObject.transform.position += (locationsLeft[0].position - leftHead.gameObject.transform.position) * 0.05f;
            rightHead.gameObject.transform.position += (locationsRight[0].position - rightHead.gameObject.transform.position) * 0.05f;
        }
	}
}
