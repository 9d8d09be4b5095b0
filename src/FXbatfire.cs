/*
 * A falling projectile that drops faster and faster while enabled. It bursts into its animation
 * when it comes within 1 unit above a collider not tagged enemy, or when the player touches it. It
 * moves to x = GameControl.off once the burst ends or once it is more than 25 units from the
 * player. mode is 0 while falling and 1 during the burst. The near trigger turns Update on and
 * off, and leaving it also resets the fall.
 */
using UnityEngine;

[System.Serializable]
public class FXbatfire : MonoBehaviour {

	private GameControl gc;
	private int flip = 1;
	public PackedSprite sprite;
	private RaycastHit hit;
	private SoundControl sc;
	private float g;
	private int mode;

	public void Start () {
		// Sets the GameControl.sn entries that match the two sound numbers this script later
		// passes to sc.sfx.
		GameControl.sn[14] = 1;
		GameControl.sn[7] = 1;
		sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
		SetX(GameControl.off);
		sprite.Hide(true);
		this.enabled = false;
	}

	public void Update () {
		if (GameControl.freeze == 0) {
			if (mode == 0) {
				sprite.Hide(false);
				// g is a per-frame step that grows by 0.2 per second, so the descent accelerates.
				// OnTriggerExit restarts it at 0.1.
				g += Time.deltaTime * 0.2f;
				SetY(transform.position.y - g);
				if (flip == 1) {
					if (Physics.Raycast(transform.position, -Vector3.up, out hit) && hit.distance < 1 && hit.collider.tag != "enemy")
						{ sc.sfx(14, transform.position.x, transform.position.y); mode = 1; sprite.PlayAnim(0); }
					if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) > 25)
						SetX(GameControl.off);
				}
			}
			else
				if (!sprite.IsAnimating())
					SetX(GameControl.off);
		}
	}

	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "near") {
			mode = 0;
			sprite.Hide(false);
			this.enabled = true;
		}
		// Player contact only counts while still falling, so one projectile costs at most one
		// life. cdir is set to +1 when the player is at or right of it, otherwise -1.
		if (GameControl.freeze == 0)
			if (other.gameObject.tag == "Player")
				if (mode == 0) {
					if (other.gameObject.transform.position.x >= transform.position.x)
						GameControl.cdir = 1; else GameControl.cdir = -1;
					mode = 1;
					sprite.PlayAnim(0);
					sc.sfx(7, transform.position.x, transform.position.y);
					GameControl.contact = 1;
					GameControl.lifes--;
				}
	}

	public void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.RevertToStatic();
			mode = 0;
			g = 0.1f;
			sprite.Hide(true);
			SetX(GameControl.off);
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
}
