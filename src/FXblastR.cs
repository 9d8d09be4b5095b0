/*
 * A projectile that stays hidden and disabled until a trigger tagged "near" wakes it, then moves
 * left at 15 units per second until it reaches a wall or the player, plays its end animation and
 * is moved to x = GameControl.off. mode 0 means flying and mode 1 means the end animation is
 * running. flip changes sign every unfrozen frame, so the range and wall checks run only every
 * second frame. OnTriggerExit with "near" resets rotation, scale, animation and mode and disables
 * the component, so the next wake starts clean.
 */
using System;
using UnityEngine;

[Serializable]
public class FXblastR : MonoBehaviour {
	
	private GameControl gc;
	private int mode;
	public PackedSprite sprite;
	private RaycastHit hit;
	private int flip;
	private SoundControl sc;
	
	public FXblastR() {
		flip = 1;
	}

	public virtual void Start() {
		GameControl.sn[7] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.Hide(true);
		Vector3 pos = transform.position;
		pos.x = GameControl.off;
		transform.position = pos;
		enabled = false;
	}

	public virtual void Update() {
		if (GameControl.freeze == 0) {
			flip *= -1;
			if (mode == 0) {
				Vector3 movedPos = transform.position;
				movedPos.x = transform.position.x - 15 * Time.deltaTime;
				transform.position = movedPos;
				if (flip == 1) {
					// Once the shot is more than 25 units from (GameControl.px, GameControl.py),
					// its scale is reset and it is moved to x = GameControl.off, but mode stays 0.
					if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 25)) {
						sprite.transform.localScale = new Vector3(1f, 1f, 1f);
						Vector3 parkedPos = transform.position;
						parkedPos.x = GameControl.off;
						transform.position = parkedPos;
					}
					// The ray is cast left from the centre of the shot; a hit closer than 1 unit
					// on a collider not tagged "enemy" widens the sprite and starts the end
					// animation.
					bool hitWall = Physics.Raycast(transform.position + new Vector3(0, 0, 0), -Vector3.right, out hit);
					if (hitWall && !(hit.distance >= 1) && hit.collider.tag != "enemy") {
						sprite.transform.localScale = new Vector3(1.5f, 1f, 2f);
						sprite.PlayAnim(0);
						mode = 1;
					}
				}
			} else if (!sprite.IsAnimating()) {
				sprite.transform.localScale = new Vector3(1f, 1f, 1f);
				Vector3 parkedPos = transform.position;
				parkedPos.x = GameControl.off;
				transform.position = parkedPos;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.Hide(false);
			enabled = true;
		}
		if (GameControl.freeze == 0 && other.gameObject.tag == "Player") {
			sprite.transform.rotation = Quaternion.Euler(0, 0, -90);
			sprite.transform.localScale = new Vector3(2f, 1.5f, 2f);
			// cdir is -1 when GameControl.px is left of the shot, and 1 otherwise, including equal
			// x.
			if (!(GameControl.px >= transform.position.x)) GameControl.cdir = -1; else GameControl.cdir = 1;
			sc.sfx(7, transform.position.x, transform.position.y);
			GameControl.contact = 1;
			GameControl.lifes--;
			sprite.PlayAnim(0);
			mode = 1;
		}
	}

	public virtual void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.transform.rotation = Quaternion.Euler(0, 0, 0);
			sprite.transform.localScale = new Vector3(1f, 1f, 1f);
			sprite.RevertToStatic();
			sprite.Hide(true);
			mode = 0;
			enabled = false;
		}
	}
}
