/*
 * A cursor-following hand that closes while the mouse is held, grabs one nearby collider's object
 * and drags it along, and opens and lets go on release.
 */
using UnityEngine;

public class HandController : MonoBehaviour
{
    public Sprite handOpen;
    public Sprite handClosed;

    Transform m_tran;
    SpriteRenderer m_spr;

    public GameObject held;
    
	// Use this for initialization
	void Start ()
    {
        m_spr = gameObject.GetComponent<SpriteRenderer>();
        m_tran = gameObject.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_tran.position += (new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y) - m_tran.position) * 0.2f;
        // Tilts 10 degrees per unit of horizontal lag behind the cursor, smoothed by a 30% slerp.
        m_tran.rotation = Quaternion.Slerp(m_tran.rotation, Quaternion.Euler(0, 0, (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - m_tran.position.x) * 10), 0.3f);

        if (Input.GetMouseButton(0))
        {
            m_spr.sprite = handClosed;
            Collider2D col = Physics2D.OverlapCircle(m_tran.position, 2);
            // Grabs only when empty, so the first object stays held until release.
            if (col != null && held == null)
            {
                held = col.gameObject;
            }
        }
        else
        {
            held = null;
            m_spr.sprite = handOpen;
        }

        if (held != null)
        {
            // The held object trails at 20% per frame and copies the hand's rotation.
            held.transform.position += (m_tran.position - held.transform.position) * 0.2f;
            held.transform.rotation = m_tran.rotation;
        }
    }
}
