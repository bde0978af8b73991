/*
 * Picks a random subtitle line at start and then sways and bobs the title around its starting
 * position.
 */
using UnityEngine;

public class TitleController : MonoBehaviour {

	public TextMesh subtitle;
	public string[] titleQuotes = {"A Story By Quaranix Games", "A Scrungus By Quaranix Games", "A Game By Quaranix Games", "A Murder By Quaranix Games", "An Alien By Quaranix Games", "A Sitcom by Quaranix Games"};
	[Space (10)]
	public float shakeMag;
	public float shakeRate;
	public float bobMag;
	public float bobRate;
	Transform m_tran;
	Vector3 m_origin;
	void Start () {
		m_tran = gameObject.GetComponent<Transform>();
		m_origin = m_tran.position;
		subtitle.text = choose <string>(titleQuotes);
	}
	void Update () {
		m_tran.rotation = Quaternion.Euler(0,0, Mathf.Sin(Time.time*shakeRate)*shakeMag);
		// The x amplitude is twice bobMag and the y amplitude is bobMag, so the path is an ellipse
		// twice as wide as it is tall.
		m_tran.position = m_origin + new Vector3(Mathf.Cos(Time.time*bobRate)*bobMag*2, Mathf.Sin(Time.time*bobRate)*bobMag);
	}
	public T choose<T>(T[] objects){
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
		// An empty array would throw.
		return objects[Random.Range(0,objects.Length)];
	}
	
}
