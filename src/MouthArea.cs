/*
 * While a cigarette is within one unit of this object, drains its progress by one per frame, makes
 * dylan talk, and spawns the consumeID object at dylan's face component at index 2 at most once
 * per timer seconds.
 */
using UnityEngine;

public class MouthArea : MonoBehaviour
{
    public int consumeID;

    private float m_timer;
    public float timer = 1f;

    public TalkingHead dylan;

	// Update is called once per frame
	void Update ()
    {
        m_timer -= Time.deltaTime;
        // Cleared every frame, so dylan talks only while a cigarette is in range.
        dylan.talking = false;

        Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position, 1f);
		if (colliders.Length != 0)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject.GetComponent<CigaretteLogistics>() != null)
                {
                    dylan.talking = true;

                    if (colliders[i].gameObject.GetComponent<CigaretteLogistics>().progress > 0)
                    {
                        colliders[i].gameObject.GetComponent<CigaretteLogistics>().progress--;
                        // m_timer starts at 0, so the first spawn is immediate.
                        if (m_timer <= 0)
                        {
                            ObjectPool.cur_pool.Spawn(consumeID, dylan.faceComponent[2].transform.position, Quaternion.identity);
                            m_timer = timer;
                        }
                    }
                }
            }
        }
	}
}
