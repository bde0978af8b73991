/*
 * Holds pools of reusable objects, one list per prefab in objects, reached through the static
 * cur_pool. Spawn hands out an inactive instance or grows the list, Destroy resets and deactivates
 * instead of freeing, and PlaySound spawns the audiosourceID object to play a clip. Start also
 * sets layer collision rules and keeps the pool across loads unless another database-tagged object
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{

    public int audiosourceID;

    public static ObjectPool cur_pool;

    public GameObject[] objects;

    [Space]
    public List<List<GameObject>> objectLists;
    [Space]
    public int listSize = 4;
	
	// Use this for initialization
	void Start ()
    {
        // Layer 11 ignores itself, and layer 31 ignores layers 0 to 30.
        Physics2D.IgnoreLayerCollision(11, 11);
        for (int layer = 0; layer < 31; layer++)
        {
            Physics2D.IgnoreLayerCollision(layer, 31);
        }

        cur_pool = this;
        // True only when another active object with the database tag exists besides this one.
        if (!scanForDatabases("database", gameObject))
        {
            DontDestroyOnLoad(this);
        }
        // Prewarms listSize inactive instances per prefab, parented under the pool; each list's
        // index matches its prefab's index.
        objectLists = new List<List<GameObject>>();
        for (int i = 0; i < objects.Length; i++)
        {
            objectLists.Add(new List<GameObject>());
            for (int j = 0; j < listSize; j++)
            {
                GameObject current = (GameObject)Instantiate(objects[i], Vector3.zero, Quaternion.identity);
                current.transform.SetParent(gameObject.transform);
                current.SetActive(false);
                objectLists[i].Add(current);
            }
        }
    }

    public void OnLevelWasLoaded()
    {
        // Inside this class Destroy resolves to the pool's own method, so every instance is reset
        // and deactivated rather than removed.
        for (int i = 0; i < objectLists.Count; i++)
        {
            for (int j = 0; j < objectLists[i].Count; j++)
            {
                Destroy(objectLists[i][j]);
            }
        }
    }

    public GameObject Spawn(int ID, Vector3 position, Quaternion rotation)
    {
        if (ID < 0 || ID >= objectLists.Count)
        {
            // -1 is treated as no object and returns null without logging.
            if (ID != -1)
                Debug.Log("Invalid ID detected. Prevented object spawn from happening.");
            return null;
        }

        for (int i = 0; i < objectLists[ID].Count; i++)
        {
            if (!objectLists[ID][i].activeSelf)
            {
                objectLists[ID][i].SetActive(true);
                objectLists[ID][i].GetComponent<Transform>().position = position;
                objectLists[ID][i].GetComponent<Transform>().rotation = rotation;
                return objectLists[ID][i];
            }
        }

        // Every instance is busy, so the list grows by one and never shrinks.
        GameObject cur = (GameObject)Instantiate(objects[ID], Vector3.zero, Quaternion.identity);
        cur.transform.SetParent(gameObject.transform);
        objectLists[ID].Add(cur);
        cur.SetActive(true);
        cur.GetComponent<Transform>().position = position;
        cur.GetComponent<Transform>().rotation = rotation;
        return cur;
    }

    /// <summary>
    /// Keeps the instance in its list for Spawn to reuse.
    /// </summary>
    public void Destroy(GameObject item)
    {
        item.gameObject.GetComponent<Transform>().position = Vector3.zero;
        item.gameObject.GetComponent<Transform>().rotation = Quaternion.identity;
        item.gameObject.SetActive(false);
    }

    public void PlaySound(AudioClip audioToPlay)
    {
        GameObject temp = Spawn(audiosourceID, Vector3.zero, Quaternion.identity);
        // Reset because a reused source may still carry a pitch from the other overload.
        temp.GetComponent<AudioSource>().pitch = 1;
        temp.GetComponent<AudioSource>().PlayOneShot(audioToPlay);
    }

    public void PlaySound(AudioClip audioToPlay, float pitch)
    {
        GameObject temp = Spawn(audiosourceID, Vector3.zero, Quaternion.identity);
        temp.GetComponent<AudioSource>().pitch = pitch;
        temp.GetComponent<AudioSource>().PlayOneShot(audioToPlay);
    }

    public static bool scanForDatabases(string tag, GameObject me)
    {
        // Finds only active objects.
        GameObject[] tagged = GameObject.FindGameObjectsWithTag(tag);
        if (tagged.Length != 0)
        {
            for (int i = 0; i < tagged.Length; i++)
            {
                if (tagged[i].tag == tag && tagged[i] != me)
                {
                    return true;
                }
            }
        }
        else
        {
            return false;
        }
        return false;
    }
}
