/*
 * A projectile that flies right at 15 units per second. It bursts when a collider not tagged enemy
 * is within 1 unit ahead of it, or when the player touches it. After the burst animation ends, it
 * resets its scale and moves to x = GameControl.off. mode is 0 in flight and 1 during the burst.
 * The near trigger turns Update on and off, and leaving it also restores rotation, scale and the
 * static frame.
 */
using UnityEngine;

[System.Serializable]
public class FXblastL : MonoBehaviour {

	private GameControl gc;
	public PackedSprite sprite;
	private int flip = 1;
	private int mode;
	private RaycastHit hit;
	private SoundControl sc;

	public void Start () {
		GameControl.sn[7] = 1;
		sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
		sprite.Hide(true);
		SetX(GameControl.off);
		this.enabled = false;
	}

	public void Update () {
		// flip alternates on every call, even while frozen, so the range and raycast checks below
		// run only on every other Update.
		flip *= -1;
		if (GameControl.freeze == 0) {
			if (mode == 0) {
				SetX(transform.position.x + 15 * Time.deltaTime);
				if (flip == 1) {
					if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) > 25) {
						sprite.transform.localScale = new Vector3(-1, 1, 1);
						SetX(GameControl.off);
					}
					if (Physics.Raycast(transform.position + new Vector3(0, 0, 0), Vector3.right, out hit) && hit.distance < 1 && hit.collider.tag != "enemy") {
						sprite.transform.rotation = Quaternion.Euler(0, 0, 270);
						sprite.transform.localScale = new Vector3(-1.5f, 1, 2);

						sprite.PlayAnim(0);
						mode = 1; }
				}
			}
			else {
				if (!sprite.IsAnimating()) {
					// Only the scale is restored here; the 270-degree rotation stays until
					// OnTriggerExit resets it.
					sprite.transform.localScale = new Vector3(-1, 1, 1);
					SetX(GameControl.off);
				}
			}
		}
	}

	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.Hide(false);
			this.enabled = true;
		}
		if (GameControl.freeze == 0) {
			// Player contact is not gated on mode, so each entry costs a life. It bursts with a
			// taller scale (y 1.5) than a wall hit.
			if (other.gameObject.tag == "Player") {
				sprite.transform.rotation = Quaternion.Euler(0, 0, 270);
				sprite.transform.localScale = new Vector3(-1.5f, 1.5f, 2);
				if (GameControl.px >= transform.position.x)
					GameControl.cdir = 1; else GameControl.cdir = -1;
				sc.sfx(7, transform.position.x, transform.position.y);
				GameControl.contact = 1;
				GameControl.lifes--;
				sprite.PlayAnim(0);
				mode = 1; }
		}
	}

	public void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.transform.rotation = Quaternion.Euler(0, 0, 0);
			sprite.transform.localScale = new Vector3(-1, 1, 1);
			sprite.RevertToStatic();
			sprite.Hide(true);
			mode = 0;
			this.enabled = false;
		}
	}

	private void SetX (float x) {
		Vector3 pos = transform.position;
		pos.x = x;
		transform.position = pos;
	}
}
