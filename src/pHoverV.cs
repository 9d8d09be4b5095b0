/*
 * A hidden platform that moves up and down between starty - dist and starty + dist once the player
 * comes within 30 units, and holds a player standing on it. The 'near' trigger shows or hides the
 * sprite and enables Update. The player's trigger sets onit, which Update uses to pin
 * GameControl.fixy 0.75 above the platform. Beyond 60 units the motion stops and the component
 * disables itself.
 */
using UnityEngine;

[System.Serializable]
public class pHoverV : MonoBehaviour
{
	private GameControl gc;
	public RaycastHit hit;
	private int mode;
	private float bspeed;
	private int dir;
	public int dist;
	public GameObject theplayer;
	public PackedSprite sprite;
	private float starty;
	private int onit;
	private int kontakt;

	public pHoverV () : base()
	{
		dir = -1;
		dist = 20;
	}

	public virtual void  Start ()
	{
		starty = transform.position.y;
		sprite.SetColor(GameControl.levelcol);
		sprite.Hide(true);
		enabled = false;
	}

	public virtual void  Update ()
	{
		// The else pairs with the mode check, so movement needs freeze at 0 and a nonzero mode.
		if (GameControl.freeze == 0) if (mode == 0) {
			if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) >= 30)) mode = 1;
		}
		else {
			// Acceleration is 0.1 per frame, so it depends on frame rate. Speed resets to 0 at
			// each turn.
			if (!(bspeed >= 5)) bspeed += .1f;
			if (dir == -1) {
				Vector3 pos = transform.position;
				pos.y += -bspeed * Time.deltaTime;
				transform.position = pos;
				if (!(transform.position.y >= starty - dist + 1)) bspeed *= .9f;
				if (!(transform.position.y >= starty - dist)) {
					dir = 1;
					bspeed = 0;
				}
			}
			if (dir == 1) {
				Vector3 pos = transform.position;
				pos.y += bspeed * Time.deltaTime;
				transform.position = pos;
				if (!(transform.position.y <= starty + dist - 1)) bspeed *= .9f;
				if (!(transform.position.y <= starty + dist)) {
					dir = -1;
					bspeed = 0;
				}
			}
			if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 60)) {
				mode = 0;
				enabled = false;
			}
			// Pinning needs a player who isn't dead or jumping, is within 5 units, and has a
			// 'phoverV' collider less than 2.5 units below a point 0.5 above them.
			if (GameControl.dead == 0) if (onit == 1) if (GameControl.isjumping <= 0) if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) >= 5)) if (Physics.Raycast(new Vector3(GameControl.px, GameControl.py + .5f, 0), Vector3.down, out hit)) if (!(hit.distance >= 2.5f)) if (hit.collider.gameObject.tag == "phoverV") {
				GameControl.fixy = transform.position.y + .75f;
				GameControl.hover = 2;
			}
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  )
	{
		if (other.gameObject.tag == "near") {
			sprite.Hide(false);
			enabled = true;
		}
		if (other.gameObject.tag == "Player") {
			enabled = true;
			onit = 1;
		}
	}

	public virtual void  OnTriggerStay ( Collider other  )
	{
		if (mode != 0) if (!(GameControl.px <= transform.position.x - 2.75f)) if (!(GameControl.px >= transform.position.x + 2.75f)) if (other.gameObject.tag == "Player") if (Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0), Vector3.down, out hit)) if (!(hit.distance >= 2.5f)) if (hit.collider.gameObject.tag == "phoverV") {
			onit = 1;
			GameControl.hover = 2;
		}
	}

	public virtual void  OnTriggerExit ( Collider other  )
	{
		if (other.gameObject.tag == "near") {
			sprite.Hide(true);
			onit = 0;
		}
		if (other.gameObject.tag == "Player") onit = 0;
	}

}
