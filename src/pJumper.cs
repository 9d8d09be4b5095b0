/*
 * A bounce pad: a player landing on it sets PlayerScript.bump to jheight and triggers its
 * animation and sound, then further bounces are blocked for 10 Update frames. A 'near' trigger
 * shows the pad and enables Update, which runs the cooldown.
 */
using UnityEngine;

[System.Serializable]
public class pJumper : MonoBehaviour
{
	public RaycastHit hit;
	private GameControl gc;
	public PackedSprite sprite;
	public int jheight;
	private PlayerScript ps;
	private int mode;
	private int plat;
	private int wait;
	public int donttouch;
	private SoundControl sc;

	public virtual void  Start ()
	{
		GameControl.sn[9] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		sprite.Hide(true);
		enabled = false;
	}

	public virtual void  Update ()
	{
		if (mode == 1) {
			// The cooldown counts frames and only advances while the component is enabled.
			wait--;
			if (wait <= 0) mode = 0;
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  )
	{
		if (other.gameObject.tag == "near") {
			sprite.Hide(false);
			enabled = true;
		}
	}

	public virtual void  OnTriggerStay ( Collider other  )
	{
		// A bounce needs a 'pJumper' collider less than 2.8 units below the player and the
		// cooldown finished (mode 0).
		if (GameControl.freeze == 0) if (other.gameObject.tag == "Player") if (Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0), Vector3.down, out hit)) if (!(hit.distance >= 2.8f)) if (hit.collider.gameObject.tag == "pJumper") if (mode == 0) {
			wait = 10;
			mode = 1;
			sprite.PlayAnim(0);
			sc.sfx(9, transform.position.x, transform.position.y);
			PlayerScript.bump = jheight;
		}
	}

	public virtual void  OnTriggerExit ( Collider other  )
	{
		if (other.gameObject.tag == "near") {
			sprite.Hide(true);
			enabled = false;
		}
	}

}
