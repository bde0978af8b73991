using UnityEngine;

public class AudioPlayerDestroy : MonoBehaviour
{
    AudioSource m_aud;

	// Use this for initialization
	void Start ()
    {
        m_aud = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (!m_aud.isPlaying)
        {
            ObjectPool.cur_pool.Destroy(gameObject);
        }
	}
}
