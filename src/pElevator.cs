/*
 * An elevator that, once the player steps on it, rides from its start height to dis units beyond
 * it, waits 2 seconds, returns and idles. OnTriggerStay detects the rider and sets mode 1. Update
 * moves the object out in mode 1 and back in mode 2, and holds the player on top through
 * GameControl.fixy and hover. The drive flag lets a ride start only once until OnTriggerExit
 * restores it. Moving more than 35 units away horizontally snaps the elevator home and disables
 * it.
 */
using UnityEngine;

[System.Serializable]
public class pElevator : MonoBehaviour
{
	private GameControl gc;
	public RaycastHit hit;
	private int mode;
	private float bspeed;
	private int dir;
	public float dis;
	private int drive;
	private float tar1y;
	private float tar2y;
	public PackedSprite sprite;
	private float timer;
	private int onit;
	private int posx;
	private SoundControl sc;

	public pElevator () : base()
	{
		dir = -1;
		dis = 12f;
		drive = 1;
	}

	public virtual void  Start ()
	{
		GameControl.sn[49] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		// tar1y is the home height and tar2y the far end. With the default dis of 12 and a start
		// at y 0, the ride goes to 12 and back to 0. A negative dis makes the first leg go down.
		tar1y = transform.position.y;
		tar2y = transform.position.y + dis;
		enabled = false;
	}

	public virtual void  Update ()
	{
		if (GameControl.freeze == 0) {
			Debug.DrawRay(new Vector3(transform.position.x, tar1y, 0), Vector3.up * dis, Color.red);
			if (mode == 1) {
				// Speed grows by 0.1 per frame, not per second, up to about 5. Within 1 unit of
				// the end it shrinks by 10% each frame while above 0.5. The leg ends once the
				// target is reached or passed, and the position is not clamped to it.
				if (!(bspeed >= 5)) bspeed += .1f;
				if (!(tar2y <= tar1y)) {
					Vector3 pos = transform.position;
					pos.y += bspeed * Time.deltaTime;
					transform.position = pos;
					if (!(transform.position.y <= tar2y - 1)) if (!(bspeed <= .5f)) bspeed *= .9f;
					if (!(transform.position.y <= tar2y)) {
						timer = Time.realtimeSinceStartup + 2;
						bspeed = 0;
						mode = 2;
					}
				}
				else {
					Vector3 pos = transform.position;
					pos.y -= bspeed * Time.deltaTime;
					transform.position = pos;
					if (!(transform.position.y >= tar2y + 1)) if (!(bspeed <= .5f)) bspeed *= .9f;
					if (!(transform.position.y >= tar2y)) {
						timer = Time.realtimeSinceStartup + 2;
						bspeed = 0;
						mode = 2;
					}
				}
			}
			if (mode == 2) if (!(Time.realtimeSinceStartup <= timer)) {
				// bspeed is reset on arrival, so this sound plays as the return starts.
				if (bspeed == 0) sc.sfx(49, transform.position.x, transform.position.y);
				if (!(bspeed >= 4)) bspeed += .1f;
				if (!(tar2y <= tar1y)) {
					Vector3 pos = transform.position;
					pos.y -= bspeed * Time.deltaTime;
					transform.position = pos;
					if (!(transform.position.y >= tar1y + 1)) if (!(bspeed <= .5f)) bspeed *= .9f;
					if (!(transform.position.y >= tar1y)) mode = 0;
				}
				else {
					Vector3 pos = transform.position;
					pos.y += bspeed * Time.deltaTime;
					transform.position = pos;
					if (!(transform.position.y <= tar1y - 1)) if (!(bspeed <= .5f)) bspeed *= .9f;
					if (!(transform.position.y <= tar1y)) mode = 0;
				}
			}
			if (onit == 1) if (GameControl.isjumping <= 0) if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) >= 5)) {
				bool grounded = Physics.Raycast(new Vector3(GameControl.px, GameControl.py + .5f, 0), Vector3.down, out hit);
				if (grounded) if (!(hit.distance >= 3.25f)) {
					// While riding and not jumping, the player's y is held 1 unit above the
					// elevator.
					GameControl.fixy = transform.position.y + 1;
					GameControl.hover = 2;
				}
			}
			// Within 35 units horizontally the elevator keeps running. Otherwise it returns to
			// mode 0 at home height and is disabled.
			if (GameControl.px >= transform.position.x - 35) if (GameControl.px <= transform.position.x + 35) return;
			mode = 0;
			Vector3 homePos = transform.position;
			homePos.y = tar1y;
			transform.position = homePos;
			enabled = false;
		}
	}

	public virtual void  OnTriggerStay ( Collider other  )
	{
		// Any collider staying in the trigger re-enables Update.
		enabled = true;
		if (drive == 1) if (!(GameControl.px <= transform.position.x - 3)) if (!(GameControl.px >= transform.position.x + 3)) if (other.gameObject.tag == "Player") {
			bool grounded = Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0), Vector3.down, out hit);
			if (grounded) if (!(hit.distance >= 2.3f)) if (hit.collider.gameObject.tag == "pelevator") {
				sc.sfx(49, transform.position.x, transform.position.y);
				Debug.Log("ON ELE");
				onit = 1;
				drive = 0;
				bspeed = 0;
				GameControl.hover = 2;
				mode = 1;
			}
		}
	}

	public virtual void  OnTriggerExit ( Collider other  )
	{
		if (other.gameObject.tag == "Player") {
			posx = 0;
			onit = 0;
		}
		// Any collider leaving restores drive, which is what allows the next ride.
		drive = 1;
	}

}
