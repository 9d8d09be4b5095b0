/*
 * A spinning coconut that moves left at 10 units per second and bounces. Its vertical speed g
 * starts at -6 and grows by 0.5 each frame, so it first rises and then falls. It is hidden and
 * disabled until a "near" trigger wakes it. On one frame it checks its range and casts a wall ray
 * to the left; on the next it checks the ground below. A wall, the final bounce or contact with
 * the player starts the end animation (mode 1). After the animation it is moved to x =
 * GameControl.off.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FXcocoL : MonoBehaviour {
	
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
	
	public FXcocoL() {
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
			if (mode == 0) {
				// flip changes sign only while flying, so the wall and ground checks alternate
				// frame by frame.
				flip *= -1;
				Vector3 movedPos = transform.position;
				movedPos.x = transform.position.x - 10 * Time.deltaTime;
				transform.position = movedPos;
				Vector3 fallPos = transform.position;
				// Subtracting g moves the coconut up while g is negative; g itself rises by 0.5
				// per frame, whatever the value of deltaTime.
				fallPos.y = transform.position.y - g * Time.deltaTime;
				transform.position = fallPos;
				g += 0.5f;
				spin += 10;
				transform.rotation = Quaternion.Euler(new Vector3(0, 0, spin));
				if (flip == 1) {
					sprite.Hide(false);
					if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 25)) {
						Vector3 parkedPos = transform.position;
						parkedPos.x = GameControl.off;
						transform.position = parkedPos;
					}
					bool hitWall = Physics.Raycast(transform.position + new Vector3(0, 0, 0), -Vector3.right, out hit);
					if (hitWall && !(hit.distance >= 1)) {
						sprite.PlayAnim(0);
						sc.sfx(14, transform.position.x, transform.position.y);
						mode = 1;
					}
				} else {
					bool grounded = Physics.Raycast(transform.position, Vector3.down, out hit);
					// Within 0.5 units of the ground the coconut is lifted by 0.5, and g is
					// negated and halved; for example, g = 4 on landing becomes -2, so the coconut
					// moves up.
					if (grounded && !(hit.distance >= 0.5f)) {
						Vector3 liftedPos = transform.position;
						liftedPos.y = transform.position.y + 0.5f;
						transform.position = liftedPos;
						// Only a landing while falling (g >= 0) uses a bump. bumps goes 3 to 2, 1
						// and 0, with sound 12 each time; the fourth landing takes it to -1 and
						// starts the end animation.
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
		// loaded is cleared here so the coconut takes at most one life per wake.
		if (GameControl.freeze == 0 && other.gameObject.tag == "Player" && loaded == 1) {
			loaded = 0;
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
			// Restores the starting velocity, bounce count and load for the next wake.
			g = -6f;
			bumps = 3;
			loaded = 1;
			sprite.Hide(true);
			Vector3 pos = transform.position;
			pos.x = GameControl.off;
			transform.position = pos;
			enabled = false;
		}
	}
}
