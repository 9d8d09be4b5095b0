/*
 * A platform that sinks under the player and floats back to its rest height once they leave.
 * OnTriggerStay sets mode 1, and Update then drops the sprite with growing speed until it lands or
 * falls 15 units. Mode 2 then raises it back to oy and switches to mode 0. A 'near' trigger and
 * distance checks turn it on, force the rise when the player is farther than 15 units, and reset
 * and disable it beyond 70.
 */
using UnityEngine;

[System.Serializable]
public class pFall : MonoBehaviour
{
	public PackedSprite fall;
	private int mode;
	private GameControl gc;
	private float g;
	private float oy;
	private int onit;
	private RaycastHit hit;
	private int inwater;
	private int kill;
	private SoundControl sc;

	public virtual void  Start ()
	{
		GameControl.sn[3] = 1;
		// oy is the sprite's rest height; both the rise and the reset return the sprite to it.
		oy = fall.transform.position.y;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		fall.SetColor(GameControl.levelcol);
		enabled = false;
	}

	public virtual void  Update ()
	{
		if (GameControl.freeze == 0) {
			if (mode != 0) {
				if (mode == 1) {
					// g is a downward speed that grows each second by a fifth of GameControl.grav.
					g += GameControl.grav * Time.deltaTime * .2f;
					Vector3 fallPos = fall.transform.position;
					fallPos.y -= g * Time.deltaTime;
					fall.transform.position = fallPos;
					// While the player stands on it and isn't jumping, their y is pinned 1 unit
					// below this object's y. hover is set only if isground is nonzero.
					if (!(GameControl.px <= transform.position.x - 3)) if (!(GameControl.px >= transform.position.x + 3)) if (GameControl.isjumping < 0) if (Physics.Raycast(new Vector3(GameControl.px, GameControl.py + .75f, 0), Vector3.down, out hit)) if (!(hit.distance >= 3.5f)) if (hit.collider.gameObject.tag == "pfall") if (GameControl.isjumping <= 0) {
						GameControl.fixy = transform.position.y - 1;
						if (GameControl.isground != 0) GameControl.hover = 2;
					}
					// The landing ray starts 0.25 below the sprite and 2 units deeper in z.
					bool landed = Physics.Raycast(fall.transform.position + new Vector3(0, -.25f, 2), Vector3.down, out hit);
					if (landed && hit.distance < 1 || !(fall.transform.position.y >= oy - 15)) {
						if (landed && !(hit.distance >= 1)) {
							Vector3 landPos = fall.transform.position;
							landPos.y = hit.point.y + 1.1f;
							fall.transform.position = landPos;
						}
						// A small negative g starts the rise, and because of it OnTriggerStay skips the
						// sink sound.
						g = -.1f;
						mode = 2;
						Vector3 liftPos = fall.transform.position;
						liftPos.y += .025f;
						fall.transform.position = liftPos;
					}
				}
				// The else belongs to the onit check. A player still on the platform sends it back
				// to sinking; otherwise it rises, with g going down to at most -10 and the sprite
				// moving up by -g per second.
				if (mode == 2) if (onit == 1) mode = 1;
				else {
					if (!(g <= -10)) g -= 1 * Time.deltaTime;
					Vector3 risePos = fall.transform.position;
					risePos.y -= g * Time.deltaTime;
					fall.transform.position = risePos;
					if (!(fall.transform.position.y <= oy)) {
						kill = 0;
						Vector3 restPos = fall.transform.position;
						restPos.y = oy;
						fall.transform.position = restPos;
						g = 0;
						mode = 0;
					}
				}
			}
			if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 15)) mode = 2;
			if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 70)) {
				mode = 0;
				Vector3 homePos = fall.transform.position;
				homePos.y = oy;
				fall.transform.position = homePos;
				enabled = false;
			}
		}
	}

	public virtual void  OnTriggerStay ( Collider other  )
	{
		if (!(GameControl.px <= transform.position.x - 3)) if (!(GameControl.px >= transform.position.x + 3)) if (Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0), Vector3.down, out hit)) if (!(hit.distance >= 2.3f)) if (hit.collider.gameObject.tag == "pfall") {
			onit = 1;
			GameControl.hover = 2;
			if (mode != 1) {
				// A negative g means the platform is already rising, so re-sinking it plays no
				// sound.
				if (!(g < 0)) sc.sfx(3, fall.transform.position.x, fall.transform.position.y);
				mode = 1;
			}
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  )
	{
		if (other.gameObject.tag == "near") {
			mode = 2;
			enabled = true;
		}
	}

	public virtual void  OnTriggerExit ( Collider other  )
	{
		if (other.gameObject.tag == "Player") onit = 0;
		if (other.gameObject.tag == "near") mode = 2;
	}

}
