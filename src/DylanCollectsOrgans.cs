/*
 * Follows the cursor and picks up objects tagged tagToSearch within one unit, playing a
 * pitch-varied sound for each; six pickups fade to Level07.
 */
using UnityEngine;

public class DylanCollectsOrgans : MonoBehaviour
{
    public string tagToSearch = "organ";

    public int progress = 0;

    public AudioClip pickupNoise;

    Transform m_tran;

	// Use this for initialization
	void Start ()
    {
        m_tran = gameObject.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Eases 20% toward the cursor's x and y each frame; the target's z is 0.
        m_tran.position += (new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y) - m_tran.position) * 0.2f;

        Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position, 1);
        if (colliders.Length > 0)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject.tag == tagToSearch)
                {
                    progress++;
                    ObjectPool.cur_pool.PlaySound(pickupNoise, Random.Range(0.8f, 1.2f));
                    // Deactivating the organ drops its collider from later overlap checks, so each
                    // one counts once.
                    colliders[i].gameObject.SetActive(false);
                }
            }
        }

        if (progress >= 6)
        {
            FadeUtility.fadeToScene("Level07");
        }
	}
}
