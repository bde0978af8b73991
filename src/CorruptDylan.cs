/*
 * Each click on any 2D collider under the cursor plays aaah and spawns pooled object corruptedID
 * within 5 units of the origin on each axis; ten clicks fade to Level09.
 */
using UnityEngine;

public class CorruptDylan : MonoBehaviour
{
    public float progress = 0;

    public AudioClip aaah;

    public int corruptedID;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) != null && Input.GetMouseButtonDown(0))
        {
            progress++;
            ObjectPool.cur_pool.PlaySound(aaah);
            ObjectPool.cur_pool.Spawn(corruptedID, new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f)), Quaternion.identity);
        }

        // The fade is requested again on every later frame.
        if (progress >= 10)
        {
            FadeUtility.fadeToScene("Level09");
        }
    }
}
