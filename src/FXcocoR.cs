/*
 * A spinning coconut that mirrors a leftward one: it moves right at 10 units per second while spin
 * decreases. Its vertical speed g starts at -6 and grows by 0.5 each frame, so it rises and then
 * falls. It is hidden and disabled until a "near" trigger wakes it. flip changes sign on every
 * unfrozen frame, in both modes, so frames alternate between a range and rightward wall check and
 * a ground check. Leaving "near" resets mode, g and bumps, hides the coconut and moves it to x =
 * GameControl.off.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FXcocoR : MonoBehaviour {
	
	private GameControl gc;
	private int spin;
	private float g;
	private int bumps;
	private int mode;
	private int loaded;
	private RaycastHit hit;
	public PackedSprite sprite;
	private int flip;
	private SoundControl sc;
	
	public FXcocoR() {
		g = -6f;
		bumps = 3;
		loaded = 1;
		flip = 1;
	}

	public virtual void Start() {
		GameControl.sn[14] = 1;
		GameControl.sn[12] = 1;
		GameControl.sn[7] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		Vector3 pos = transform.position;
		pos.x = GameControl.off;
		transform.position = pos;
		sprite.Hide(true);
		enabled = false;
	}

	public virtual void Update() {
		if (GameControl.freeze == 0) {
			flip *= -1;
			if (mode == 0) {
				Vector3 movedPos = transform.position;
				movedPos.x = transform.position.x + 10 * Time.deltaTime;
				transform.position = movedPos;
				Vector3 fallPos = transform.position;
				// y falls by g times deltaTime, so the first frames, with g near -6, carry the
				// coconut upward.
				fallPos.y = transform.position.y - g * Time.deltaTime;
				transform.position = fallPos;
				g += 0.5f;
				spin -= 10;
				transform.rotation = Quaternion.Euler(new Vector3(0, 0, spin));
				if (flip == 1) {
					sprite.Hide(false);
					if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 25)) {
						Vector3 parkedPos = transform.position;
						parkedPos.x = GameControl.off;
						transform.position = parkedPos;
					}
					// The ray is cast right from the centre; any collider closer than 1 unit, of
					// any tag, plays sound 14 and ends the flight.
					bool hitWall = Physics.Raycast(transform.position + new Vector3(0, 0, 0), Vector3.right, out hit);
					if (hitWall && !(hit.distance >= 1)) {
						sprite.PlayAnim(0);
						sc.sfx(14, transform.position.x, transform.position.y);
						mode = 1;
					}
				} else {
					bool grounded = Physics.Raycast(transform.position, Vector3.down, out hit);
					// A ground hit under 0.5 units lifts the coconut by 0.5 and sets g to -g/2.
					// For example, g = 3 becomes -1.5.
					if (grounded && !(hit.distance >= 0.5f)) {
						Vector3 liftedPos = transform.position;
						liftedPos.y = transform.position.y + 0.5f;
						transform.position = liftedPos;
						// Only landings while falling count. bumps goes 3, 2, 1, 0 with sound 12,
						// and the next landing, at -1, starts the end animation.
						if (!(g < 0)) {
							bumps--;
							if (bumps < 0) {
								mode = 1;
								sprite.PlayAnim(0);
							} else sc.sfx(12, transform.position.x, transform.position.y);
						}
						g = -g * 0.5f;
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
		if (GameControl.freeze == 0 && other.gameObject.tag == "Player" && loaded == 1) {
			// cdir is -1 when the colliding object is left of the coconut, otherwise 1.
			if (!(other.gameObject.transform.position.x >= transform.position.x)) GameControl.cdir = -1; else GameControl.cdir = 1;
			sc.sfx(7, transform.position.x, transform.position.y);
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
			g = -6f;
			bumps = 3;
			sprite.Hide(true);
			Vector3 pos = transform.position;
			pos.x = GameControl.off;
			transform.position = pos;
			enabled = false;
		}
	}
}
