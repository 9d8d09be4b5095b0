/*
 * A spinning spit shot that moves right at 10 units per second. Its vertical step g is added
 * straight to y each frame; it starts at 0.1 and drops by 0.2 per second, giving a rise and then a
 * fall. It is hidden and disabled until a "near" trigger wakes it. Leaving "near" resets mode and
 * g, hides the shot and moves it to x = GameControl.off. In mode 1 the shot waits for its end
 * animation to stop and is then parked at the same x.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FXfrogspitR : MonoBehaviour {
	
	private GameControl gc;
	private int spin;
	private float g;
	private int mode;
	public PackedSprite sprite;
	private RaycastHit hit;
	private int flip;
	private SoundControl sc;
	
	public FXfrogspitR() {
		g = 0.1f;
		flip = 1;
	}

	public virtual void Start() {
		GameControl.sn[40] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		Vector3 pos = transform.position;
		pos.x = GameControl.off;
		transform.position = pos;
		sprite.Hide(true);
		enabled = false;
	}

	public virtual void Update() {
		if (GameControl.freeze == 0) {
			if (mode == 0) {
				// flip changes only while flying, so the wall and ground checks alternate frame by
				// frame.
				flip *= -1;
				Vector3 movedPos = transform.position;
				movedPos.x = transform.position.x + 10 * Time.deltaTime;
				transform.position = movedPos;
				Vector3 fallPos = transform.position;
				// For example, at 60 frames per second g falls by about 0.0033 per frame, so y
				// starts rising by 0.1 a frame.
				fallPos.y = transform.position.y + g;
				transform.position = fallPos;
				spin -= 10;
				transform.rotation = Quaternion.Euler(new Vector3(0, 0, spin));
				g -= 0.2f * Time.deltaTime;
				if (flip == 1) {
					if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 25)) {
						Vector3 parkedPos = transform.position;
						parkedPos.x = GameControl.off;
						transform.position = parkedPos;
					}
					// The ray starts 0.5 units right of centre, so a hit under 1 unit lies within
					// 1.5 units of the centre. Colliders tagged "enemy" are ignored.
					bool hitWall = Physics.Raycast(transform.position + new Vector3(0.5f, 0, 0), Vector3.right, out hit);
					if (hitWall && !(hit.distance >= 1) && hit.collider.tag != "enemy") {
						sc.sfx(40, transform.position.x, transform.position.y);
						sprite.PlayAnim(0);
						mode = 1;
					}
				} else {
					bool grounded = Physics.Raycast(transform.position, Vector3.down, out hit);
					// Ground within 1 unit below ends the flight, just as a wall does.
					if (grounded && !(hit.distance >= 1)) {
						sc.sfx(40, transform.position.x, transform.position.y);
						sprite.PlayAnim(0);
						mode = 1;
					}
				}
			} else if (!sprite.IsAnimating()) {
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
		if (other.gameObject.tag == "Player") {
			// cdir is -1 when GameControl.px is left of the shot, and 1 otherwise.
			if (!(GameControl.px >= transform.position.x)) GameControl.cdir = -1; else GameControl.cdir = 1;
			sc.sfx(40, transform.position.x, transform.position.y);
			GameControl.contact = 1;
			GameControl.lifes--;
			sprite.PlayAnim(0);
			mode = 1;
		}
	}

	public virtual void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.RevertToStatic();
			mode = 0;
			g = 0.1f;
			sprite.Hide(true);
			Vector3 pos = transform.position;
			pos.x = GameControl.off;
			transform.position = pos;
			enabled = false;
		}
	}
}
