/*
 * A vulture enemy that rests at its spawn point, turns to face a nearby player, swoops toward them
 * and flies back home. mode is 0 while idle, 1 while watching, 2 on the outward swoop and 3 on the
 * return. adir holds the swoop direction and is 0 only when no swoop is under way. pushx is a
 * knockback velocity, set by contact and hits, that shifts and tilts the bird and decays each
 * frame. power acts as hit points for the fire, fireball and ball hits handled in OnTriggerEnter.
 */
using UnityEngine;

[System.Serializable]
public class eVult : MonoBehaviour {

	private GameControl gc;
	private RaycastHit hit;
	public PackedSprite sprite;
	private int flip = 1;

	private float startx;
	private float starty;
	private float bspeed;
	private int mode;
	private float pushx;

	private SoundControl sc;

	public int power = 3;
	private int wait;
	private int dir = -1;

	private float tx, ty;
	private int adir;

	public void Start () {
		GameControl.sn[8] = 1;
		GameControl.sn[38] = 1;
		GameControl.sn[4] = 1;
		GameControl.sn[21] = 1;
		GameControl.sn[29] = 1;
		sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
		// The spawn position is the home that the return flight aims for and snaps back to.
		startx = transform.position.x;
		starty = transform.position.y;
		sprite.SetColor(GameControl.levelcol);
		this.enabled = false;
	}

	public void Update () {
		if (GameControl.freeze == 0) {
		flip *= -1;
			if (mode == 0) {
				// Wakes only when the player is within 20 units and within 6 units vertically.
				if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 20)
					if (GameControl.py > transform.position.y - 6)
						if (GameControl.py < transform.position.y + 6)
							mode = 1;
			}
			else {
				// wait counts frames, not seconds. It keeps falling between swoops and is only
				// reset to 30 when a swoop ends.
				wait -= 1;
				if (mode == 1) {
					if (GameControl.px > transform.position.x && dir == -1) {
						FlipSprite();
						dir = 1;
					}
					if (GameControl.px < transform.position.x && dir == 1) {
						FlipSprite();
						dir = -1;
					}
					if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) > 40) {
						sprite.StopAnim();
						mode = 0;
					}
					// Together with the 0.9 decay at the end of Update, knockback shrinks to 0.675
					// of its value per frame while watching.
					pushx *= 0.75f;
				}

				// A player on the left gives the target tx = px + 3, so the swoop stops 3 units
				// short of them; a player on the right mirrors this. The first branch sets mode 2,
				// so the second cannot also fire in the same frame. A player at exactly the same x
				// starts neither.
				if (adir == 0 && wait < 0) {
					if (mode == 1)
						if (GameControl.px < transform.position.x)
							if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 20) {
								sprite.PlayAnim(0);
								sc.sfx(38, transform.position.x, transform.position.y);
								sc.sfx(8, transform.position.x, transform.position.y);
								tx = GameControl.px + 3;
								ty = GameControl.py - 0.75f;
								adir = -1;
								mode = 2;
							}
					if (mode == 1)
						if (GameControl.px > transform.position.x)
							if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 20) {
								sprite.PlayAnim(0);
								sc.sfx(38, transform.position.x, transform.position.y);
								sc.sfx(8, transform.position.x, transform.position.y);
								tx = GameControl.px - 3;
								ty = GameControl.py - 0.75f;
								adir = 1;
								mode = 2;
							}
				}

				if (adir == -1) {
					if (mode == 2) {
						// Speed rises 0.25 per frame and caps at exactly 7, which takes 28 frames
						// from 0.
						if (bspeed < 7)
							bspeed += 0.25f;
						if (!sprite.IsAnimating()) {
							sprite.PlayAnim(0);
							sc.sfx(8, transform.position.x, transform.position.y);
						}
						SetX(transform.position.x - bspeed * Time.deltaTime);
						// Height eases toward ty by a fifteenth of the remaining gap per frame,
						// but only once the bird is 2 units from home. For example, a 6-unit gap
						// closes by 0.4 on the first frame.
						if (transform.position.x < startx - 2)
							SetY(transform.position.y - (transform.position.y - ty) / 15);
						// Reaching or passing the target switches to mode 3, and the mode 3 block
						// below runs in this same frame.
						if (Vector3.Distance(transform.position, new Vector3(tx, ty, 0)) < 2 || transform.position.x < tx) {
							bspeed = 0;
							mode = 3;
						}
					}
					if (mode == 3) {
						if (dir == -1) {
							FlipSprite();
							dir = 1;
						}
						if (!sprite.IsAnimating()) {
							sprite.PlayAnim(0);
							sc.sfx(8, transform.position.x, transform.position.y);
						}
						if (bspeed < 7)
							bspeed += 0.25f;
						SetX(transform.position.x + bspeed * Time.deltaTime);
						SetY(transform.position.y - (transform.position.y - starty) / 15);
						// Arriving within 1 unit of home, or overshooting it, snaps the bird to
						// its start, clears speed and knockback, and makes it wait 30 frames
						// before it can swoop again.
						if (Vector3.Distance(transform.position, new Vector3(startx, starty, 0)) < 1 || transform.position.x > startx) {
							SetX(startx);
							SetY(starty);
							sprite.RevertToStatic();
							bspeed = 0;
							pushx = 0;
							mode = 1;
							adir = 0;
							wait = 30;
						}
					}
				}

				if (adir == 1) {
					if (mode == 2) {
						if (bspeed < 7)
							bspeed += 0.25f;
						if (!sprite.IsAnimating()) {
							sprite.PlayAnim(0);
							sc.sfx(8, transform.position.x, transform.position.y);
						}
						SetX(transform.position.x + bspeed * Time.deltaTime);
						if (transform.position.x > startx + 2)
							SetY(transform.position.y - (transform.position.y - ty) / 15);
						if (Vector3.Distance(transform.position, new Vector3(tx, ty, 0)) < 2 || transform.position.x > tx) {
							bspeed = 0;
							mode = 3;
						}
					}
					if (mode == 3) {
						if (dir == 1) {
							FlipSprite();
							dir = -1;
						}
						if (!sprite.IsAnimating()) {
							sprite.PlayAnim(0);
							sc.sfx(8, transform.position.x, transform.position.y);
						}
						// The return after a rightward swoop accelerates by 0.5 per frame, twice
						// as fast as the other legs, and still caps at 7 (6.5 + 0.5).
						if (bspeed < 7)
							bspeed += 0.5f;
						SetX(transform.position.x - bspeed * Time.deltaTime);
						SetY(transform.position.y - (transform.position.y - starty) / 15);
						if (Vector3.Distance(transform.position, new Vector3(startx, starty, 0)) < 1 || transform.position.x < startx) {
							SetX(startx);
							SetY(starty);
							sprite.RevertToStatic();
							bspeed = 0;
							pushx = 0;
							mode = 1;
							adir = 0;
							wait = 30;
						}
					}
				}
				// The tilt grows with speed and knockback. At full speed 7, facing left with no
				// knockback, the angle is 21 degrees.
				if (dir == -1)
					transform.eulerAngles = new Vector3(0, 0, bspeed * 3 - pushx * 2);
				else
					transform.eulerAngles = new Vector3(0, 0, -bspeed * 3 - pushx * 2);
				SetX(transform.position.x + pushx * Time.deltaTime);
				pushx *= 0.9f;
			}
		}
	}

	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "near")
			this.enabled = true;
		if (GameControl.freeze == 0) {
			if (other.gameObject.tag == "Player")
				if (GameControl.py > transform.position.y + 2 && GameControl.rv < 0.5f) {
					sc.flame(transform.position.x, transform.position.y + 1);
					sc.sfx(4, transform.position.x, transform.position.y - 1);
					GameControl.onenem = 1;
					gameObject.active = false;
				}
				else {
					sc.sfx(29, transform.position.x, transform.position.y);
					// After hurting the hero in a swoop the vulture switches to flying home; it is
					// pushed toward the hero's side.
					if (adir != 0) mode = 3;
					if (GameControl.px >= transform.position.x)
						pushx = 8;
					else
						pushx = -8;
					GameControl.lifes--;
					sc.sfx(21, transform.position.x, transform.position.y);
					if (GameControl.px >= transform.position.x)
						GameControl.cdir = 1; else GameControl.cdir = -1;
					GameControl.contact = 1;
				}
			// A fireball removes 2 power and is itself moved to x = GameControl.off. Fire removes
			// 1. A ball runs the else branch and then its own block, removing 5 in total with a
			// 1-unit lift and a knockback of 15. With the default power of 3, one ball kills, a
			// fireball leaves 1, and fire takes three hits.
			if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball") {
				if (other.gameObject.tag == "fireball") {
					if (GameControl.px >= transform.position.x)
						sc.polar(transform.position.x + 1, transform.position.y);
					else
						sc.polar(transform.position.x - 1, transform.position.y);
					Vector3 otherPos = other.gameObject.transform.position;
					otherPos.x = GameControl.off;
					other.gameObject.transform.position = otherPos;
					power -= 2;
					bspeed = 0;
					if (GameControl.px >= transform.position.x)
						pushx = 10;
					else
						pushx = -10;
				} else {
					sprite.PlayAnim(0);
					power--;
					// Zeroing bspeed restarts the acceleration without changing mode, so an
					// interrupted swoop carries on.
					bspeed = 0;
					if (GameControl.px >= transform.position.x)
						pushx = 10;
					else
						pushx = -10;
				}
				if (other.gameObject.tag == "ball") {
					sprite.PlayAnim(0);
					power -= 4;
					bspeed = 0;
					SetY(transform.position.y + 1);
					if (GameControl.px >= transform.position.x)
						pushx = 15;
					else
						pushx = -15;
				}
				if (power <= 0) {
					sc.flame(transform.position.x, transform.position.y);
					sc.sfx(4, transform.position.x, transform.position.y);
					sc.goldrain(3, transform.position.x, transform.position.y);
					gameObject.active = false;
				}
				else
					sc.sfx(29, transform.position.x, transform.position.y);
				// One unit of gold drops on every hit, including the killing one, which also drops
				// 3.
				sc.goldrain(1, transform.position.x, transform.position.y);
			}
		}
	}

	public void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "near") {
			// mode is kept, so the bird resumes any swoop or return when the near trigger enables
			// it again.
			sprite.RevertToStatic();
			this.enabled = false;
		}
	}

	private void SetX (float x) {
		Vector3 pos = transform.position;
		pos.x = x;
		transform.position = pos;
	}

	private void SetY (float y) {
		Vector3 pos = transform.position;
		pos.y = y;
		transform.position = pos;
	}

	private void FlipSprite () {
		Vector3 scale = sprite.transform.localScale;
		scale.x = -scale.x;
		sprite.transform.localScale = scale;
	}
}
