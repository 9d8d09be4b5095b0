/*
 * A platform that plays a fold-away animation when the player stands on it, then restores itself.
 * OnTriggerStay starts the cycle, and Update runs it as a timed state machine: mode 1 steps frames
 * up, mode 2 holds with the sprite pushed back, and mode 3 steps frames down to 0 before mode 0
 * idles. The component stays disabled until the player enters its trigger, and it only advances
 * while GameControl.freeze is 0.
 */
using UnityEngine;

[System.Serializable]
public class pAway : MonoBehaviour
{
	private GameControl gc;
	private RaycastHit hit;
	public PackedSprite away;
	private int mode;
	private float timer;
	private int ani;
	private SoundControl sc;

	public virtual void  Start ()
	{
		GameControl.sn[5] = 1;
		GameControl.sn[2] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		away.SetColor(GameControl.levelcol);
		enabled = false;
	}

	public virtual void  Update ()
	{
		if (GameControl.freeze == 0) {
			// When idle and farther than 50 units from the player, Update stops until the next
			// trigger entry.
			if (mode == 0) if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 50)) enabled = false;
			if (mode == 1) if (!(Time.realtimeSinceStartup <= timer)) {
				timer = Time.realtimeSinceStartup + .1f;
				if (ani < 9) {
					ani++;
					away.PlayAnim(ani);
				}
				else {
					Vector3 awayPos = away.gameObject.transform.position;
					awayPos.z = -20;
					away.gameObject.transform.position = awayPos;
					timer = Time.realtimeSinceStartup + 2;
					mode = 2;
				}
			}
			if (mode == 2) if (!(Time.realtimeSinceStartup <= timer)) {
				sc.sfx(5, transform.position.x, transform.position.y);
				mode = 3;
			}
			// The timer has already passed when mode 2 hands over, so the first backward step runs
			// in that same Update.
			if (mode == 3) if (!(Time.realtimeSinceStartup <= timer)) {
				timer = Time.realtimeSinceStartup + .1f;
				Vector3 backPos = away.gameObject.transform.position;
				backPos.z = -2;
				away.gameObject.transform.position = backPos;
				if (ani > 0) {
					ani--;
					away.PlayAnim(ani);
				}
				else mode = 0;
			}
			// This check runs in every mode: with the player over 40 units away, the frame is
			// forced back to 0, but mode keeps its value.
			if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 40)) {
				ani = 0;
				away.PlayAnim(0);
			}
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  )
	{
		if (other.gameObject.tag == "Player") enabled = true;
	}

	public virtual void  OnTriggerStay ( Collider other  )
	{
		// The player counts only when their y is above the sprite's y minus 0.75 and a downward
		// ray hits a 'platte' collider less than 2.5 units below. The check is skipped while
		// already in mode 1.
		if (mode != 1) if (other.gameObject.tag == "Player") if (!(GameControl.py <= away.transform.position.y - .75f)) {
			bool grounded = Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0), Vector3.down, out hit);
			if (grounded) if (!(hit.distance >= 2.5f)) if (hit.collider.gameObject.tag == "platte") {
				mode = 1;
				sc.sfx(2, transform.position.x, transform.position.y);
			}
		}
	}

}
