/*
 * A platform that shuttles left and right between startx - dist and startx + dist and carries a
 * player standing on it. Update starts the motion when the player comes within 30 units and stops
 * it beyond 40. OnTriggerStay records the player's offset from the sprite, and Update then writes
 * the platform's x plus that offset to GameControl.pushx. A 'near' trigger enables and disables
 * the component.
 */
using UnityEngine;

[System.Serializable]
public class pHoverH : MonoBehaviour
{
	private GameControl gc;
	public RaycastHit hit;
	private int mode;
	private float bspeed;
	private int dir;
	public int dist;
	private float startx;
	private int kontakt;
	private int onit;
	public float posx;
	public PackedSprite sprite;

	public pHoverH () : base()
	{
		dir = -1;
		dist = 20;
	}

	public virtual void  Start ()
	{
		startx = transform.position.x;
		sprite.SetColor(GameControl.levelcol);
		enabled = false;
	}

	public virtual void  Update ()
	{
		// The else pairs with the mode check, so motion runs only when freeze is 0 and mode isn't
		// 0.
		if (GameControl.freeze == 0) if (mode == 0) {
			if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) >= 30)) mode = 1;
		}
		else {
			// Acceleration here is 2 per second. Speed drops to 0 at each turn, so the platform
			// eases out of each end.
			if (!(bspeed >= 5)) bspeed += 2 * Time.deltaTime;
			if (dir == -1) {
				Vector3 pos = transform.position;
				pos.x += -bspeed * Time.deltaTime;
				transform.position = pos;
				if (!(transform.position.x >= startx - dist + 1)) bspeed *= .9f;
				if (!(transform.position.x >= startx - dist)) {
					dir = 1;
					bspeed = 0;
				}
			}
			if (dir == 1) {
				Vector3 pos = transform.position;
				pos.x += bspeed * Time.deltaTime;
				transform.position = pos;
				if (!(transform.position.x <= startx + dist - 1)) bspeed *= .9f;
				if (!(transform.position.x <= startx + dist)) {
					dir = -1;
					bspeed = 0;
				}
			}
			// posx drifts with GameControl.tilt, so the pushed x shifts along the platform while
			// riding.
			posx += GameControl.tilt * Time.deltaTime;
			if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 40)) mode = 0;
			// The else clears onit only when the ray hits, within 2.5 units, something not tagged
			// 'platte'. A miss or a more distant hit keeps onit set.
			if (onit == 1) if (Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0), Vector3.down, out hit)) if (!(hit.distance >= 2.5f)) if (hit.collider.gameObject.tag == "platte" && mode != 0) {
				if (!(GameControl.px <= transform.position.x - 3.25f)) if (!(GameControl.px >= transform.position.x + 3.25f)) if (!(GameControl.py <= transform.position.y - .5f)) if (!(GameControl.py >= transform.position.y + 3)) if (GameControl.isjumping < 0) GameControl.pushx = transform.position.x + posx;
			}
			else onit = 0;
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  )
	{
		if (other.gameObject.tag == "near") enabled = true;
	}

	public virtual void  OnTriggerStay ( Collider other  )
	{
		if (other.gameObject.tag == "Player") if (Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0), Vector3.down, out hit)) if (!(hit.distance >= 2.5f)) if (hit.collider.gameObject.tag == "platte") if (mode != 0) if (onit == 0) {
			posx = GameControl.px - sprite.transform.position.x;
			onit = 1;
			GameControl.plat = 1;
		}
	}

	public virtual void  OnTriggerExit ( Collider other  )
	{
		if (other.gameObject.tag == "Player") {
			posx = 0;
			GameControl.pushx = 0;
			onit = 0;
		}
		if (other.gameObject.tag == "near") enabled = false;
	}

}
