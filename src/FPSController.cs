/*
 * Drives a CharacterController: the horizontal axis turns it, the vertical axis moves it forward,
 * and falling below y -100 plays agony and returns it to its start.
 */
using UnityEngine;

public class FPSController : MonoBehaviour
{
    public float moveSpeed;

    Transform m_tran;
    CharacterController m_char;

    Vector3 movement;
    float grav;

    public AudioClip agony;

    Vector3 m_origin;
    
	// Use this for initialization
	void Start ()
    {
        m_char = gameObject.GetComponent<CharacterController>();
        m_tran = gameObject.GetComponent<Transform>();
        m_origin = m_tran.position;
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_tran.Rotate(0, Input.GetAxis("Horizontal") * 2, 0);
        // Forward speed closes 20% of the gap to the input each frame.
        movement.z += ((Input.GetAxis("Vertical") * moveSpeed) - movement.z) * 0.2f;

        m_char.Move(m_tran.TransformDirection(movement));

        grav -= 0.01f;
        movement.y = grav;

        if (Physics.Raycast(m_tran.position, -Vector3.up, 4))
        {
            // Gravity grows by 0.01 per frame and resets to 0 whenever ground lies within four
            // units below.
            grav = 0;
        }

        if (m_tran.position.y < -100)
        {
            ObjectPool.cur_pool.PlaySound(agony);
            m_tran.position = m_origin;
        }
    }
}
