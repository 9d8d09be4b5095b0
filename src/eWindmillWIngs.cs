/*
 * A trigger hazard that, while freeze is 0, costs the player a life on contact, plays sound 74,
 * sets GameControl.contact, and sets cdir to ±2 by the player's side rather than the ±1 the other
 * hazards use.
 */
using UnityEngine;

[System.Serializable]
public class eWindmillWIngs : MonoBehaviour {
	private GameControl gc;
	private SoundControl sc;

	public void Start () {
		GameControl.sn[74] = 1;
		sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
	}

	public void OnTriggerEnter (Collider other) {
		if (GameControl.freeze == 0)
			if (other.gameObject.tag == "Player") {
				sc.sfx(74, transform.position.x, transform.position.y);
				GameControl.lifes--;
				if (GameControl.px >= transform.position.x)
					GameControl.cdir = 2; else GameControl.cdir = -2;
				GameControl.contact = 1;
			}
	}
}
