/*
 * Bobs the object vertically around its starting point and rocks it about z, both from sines of
 * elapsed time; power sets the amplitude and rate the speed.
 */
using UnityEngine;

public class BobAndShake : MonoBehaviour
{
    Transform m_tran;
    Vector3 m_origin;

    [Header("Settings")]
    public float bobPower = 1;
    public float bobRate = 1;
    public float shakePower = 1;
    public float shakeRate = 1;

	// Use this for initialization
	void Start ()
    {
        m_tran = gameObject.GetComponent<Transform>();
        // Captured once, so moves made later by other code are overwritten each frame.
        m_origin = m_tran.position;
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_tran.position = m_origin + new Vector3(0, Mathf.Sin(Time.time * bobRate) * bobPower);
        m_tran.rotation = Quaternion.Euler(0, 0, Mathf.Sin(Time.time * shakeRate) * shakePower);
	}
}
