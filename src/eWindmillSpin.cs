/*
 * Spins the object about z at 50 degrees per second, ignoring freeze, while the near trigger keeps
 * Update enabled.
 */
using UnityEngine;

[System.Serializable]
public class eWindmillSpin : MonoBehaviour {

	private GameControl gc;
	private float zrot;
	private float wait;
	private SoundControl sc;

	public void Start () {
		GameControl.sn[89] = 1;
		sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
		this.enabled = false;
	}

	public void Update () {
		zrot += Time.deltaTime * 50;
		// wait holds the angle of the next click, so sound 89 plays on the first frame and then
		// every further 90 degrees, about every 1.8 seconds.
		if (zrot > wait) {
			sc.sfx(89, transform.position.x, transform.position.y);
			wait = zrot + 90;
		}
		transform.rotation = Quaternion.Euler(0, 0, zrot);
	}

	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "near")
			this.enabled = true;
	}

	public void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "near")
			this.enabled = false;
	}
}
