/*
 * A one-shot animation. A "near" trigger shows it, sets mode to 0 and enables it. The first
 * unfrozen Update then plays animation 0. Once that animation stops, it is moved to x =
 * GameControl.off. Leaving "near" hides it, stops the animation and disables it.
 */
using System;
using UnityEngine;

[Serializable]
public class FXflamm : MonoBehaviour {
	
	private GameControl gc;
	private int mode;
	public PackedSprite sprite;

	public virtual void Start() {
		Vector3 pos = transform.position;
		pos.x = GameControl.off;
		transform.position = pos;
		sprite.RevertToStatic();
		sprite.Hide(true);
		enabled = false;
	}

	public virtual void Update() {
		if (GameControl.freeze == 0) if (mode == 0) {
			sprite.PlayAnim(0);
			mode = 1;
		} else if (!sprite.IsAnimating()) {
			Vector3 pos = transform.position;
			pos.x = GameControl.off;
			transform.position = pos;
		}
	}

	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "near") {
			mode = 0;
			sprite.Hide(false);
			enabled = true;
		}
	}

	public virtual void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "near") {
			enabled = false;
			sprite.Hide(true);
			sprite.StopAnim();
		}
	}
}
