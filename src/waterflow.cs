/*
 * Plays a splash at Start, then stays disabled except while a near-tagged collider is inside, when
 * Update sways the water object and entry creates a splash.
 */
using UnityEngine;

[AddComponentMenu(" Various/waterflow ")]
[RequireComponent(typeof(GameControl))]
public class waterflow : MonoBehaviour
{
	GameControl gc;
	float sinus;
	public GameObject water;
	float posi;
	SoundControl sc;

	void Start () {
		sc=GameObject.Find("SoundC").GetComponent<SoundControl>();
		sc.splash(GameControl.off-5,0);
		this.enabled=false;
		}
	void Update() {
	// The phase grows 0.5 per second, so x swings within ±2 over about 12.6 seconds and y within
	// ±0.25 at half that rate.
	sinus=sinus+Time.deltaTime*0.5f;
	Vector3 pos=water.transform.position;
	pos.x=Mathf.Sin(sinus)*2;
	water.transform.position=pos;
	pos=water.transform.position;
	pos.y=Mathf.Cos(sinus*0.5f)*0.25f;
	water.transform.position=pos;
	}

	void OnTriggerExit (Collider other) {
	if(other.gameObject.tag=="near") this.enabled=false;
	}
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag=="near") {
		this.enabled=true;
		sc.createsplash();
		}
	}
}
