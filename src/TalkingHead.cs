/*
 * Animates a sprite face made of parts: a flapping mouth, a timed blink and an optional wobble.
 * Start records each part's rest position, which the wobble offsets from. It also applies palette
 * colours if asked. The code expects faceComponent[0] and [1] to be the parts that blink and [2]
 * to be the mouth.
 */
using UnityEngine;

public class TalkingHead : MonoBehaviour {
	
	[System.Serializable]
	public class wobbleBit{
		public Transform transform;
		public SpriteRenderer renderer;
		public Vector3 origin;
		public float shakeRate = -3;
		public float shakeMag = 9;
		public float bobRate = 6;
		public float bobMag = 0.2f;
	}


	public bool setColors;
	public bool wobbleParts;
	[Space (10)]
	public Sprite mouthOpen;
	public Sprite mouthClosed;
	public wobbleBit[] faceComponent;
	public AnimationCurve blinkScaler;
	public float blinkTimer;
	public bool talking;
	float m_timer;
	/// <summary>
	/// Starts at 0.1, so the first blink skips the start of the curve. Later blinks start from 0.
	/// </summary>
	float m_curvePos = 0.1f;
	
	void Start () {
		m_timer = blinkTimer;
		for (int i = 0; i < faceComponent.Length; i++) {
			faceComponent[i].origin = faceComponent[i].transform.localPosition;
		}
		if (setColors) {
			for (int i = 0; i < faceComponent.Length; i++) {
				faceComponent[i].renderer.color = GameDatabase.currentPalette.colors[2];
			}
			gameObject.GetComponent<SpriteRenderer>().color = GameDatabase.currentPalette.colors[3];
		}
	}
	
	void Update () {
		if (talking) {
			
			// The sine is positive half the time, so the mouth swaps about every 0.21 seconds, a
			// full cycle of 2π/15.
			if (Mathf.Sin(Time.time * 15) > 0){
				faceComponent[2].renderer.sprite = mouthOpen;
			}
			else {
				faceComponent[2].renderer.sprite = mouthClosed;
			}
		}
		else {
			faceComponent[2].renderer.sprite = mouthClosed;
		}
		// Waits blinkTimer seconds. Then it steps through the curve by real time up to its last
		// key, scaling both eyes' height by the curve value, and then restarts the wait.
		if (m_timer > 0) {
			m_timer -= Time.deltaTime;
		} else {
			if (m_curvePos < blinkScaler.keys[blinkScaler.length-1].time) {
				m_curvePos += Time.deltaTime;
				faceComponent[0].transform.localScale = new Vector3(faceComponent[0].transform.localScale.x, blinkScaler.Evaluate(m_curvePos));
				faceComponent[1].transform.localScale = new Vector3(faceComponent[1].transform.localScale.x, blinkScaler.Evaluate(m_curvePos));
			}
			else {
				m_curvePos = 0;
				m_timer = blinkTimer;
			}
		}
		if (wobbleParts) {
			for (int i = 0; i < faceComponent.Length; i++) {
				// Each part circles its rest position with radius bobMag, by default 0.2 units,
				// and rotates by up to ±shakeMag degrees.
				faceComponent[i].transform.localPosition = faceComponent[i].origin + new Vector3(Mathf.Sin(Time.time*faceComponent[i].bobRate)*faceComponent[i].bobMag, Mathf.Cos(Time.time*faceComponent[i].bobRate)*faceComponent[i].bobMag);
				faceComponent[i].transform.rotation = Quaternion.Euler(0,0, Mathf.Sin(Time.time*faceComponent[i].shakeRate)*faceComponent[i].shakeMag);
			}
			gameObject.transform.rotation = Quaternion.Euler(0,0,Mathf.Sin(Time.time*3)*5);
		}
	}
}
