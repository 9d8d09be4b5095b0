/*
 * A checkpoint: the first time the player touches it, it shows its fire, plays the rebirth effect
 * and sound, and moves the respawn point to 1.25 units above it. Its sprite is visible only while
 * a 'near' trigger overlaps.
 */
using UnityEngine;

[System.Serializable]
public class pNest : MonoBehaviour
{
	private GameControl gc;
	private int mode;
	public PackedSprite sprite;
	public PackedSprite nestfire;
	private SoundControl sc;

	public virtual void  Start ()
	{
		GameControl.sn[10] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		sprite.Hide(true);
		nestfire.Hide(true);
	}

	public virtual void  OnTriggerEnter ( Collider other  )
	{
		if (other.gameObject.tag == "near") sprite.Hide(false);
		if (mode == 0) if (other.gameObject.tag == "Player") {
			sc.rebirthfx(transform.position.x, transform.position.y - 2);
			// mode never returns to 0, so this activation happens once.
			mode = 1;
			nestfire.Hide(false);
			sc.sfx(10, transform.position.x, transform.position.y);
			GameControl.respawnx = transform.position.x;
			GameControl.respawny = transform.position.y + 1.25f;
			// Message 7 is queued only if it hasn't been done yet and no other message is showing.
			if (GameControl.messagedone[7] == 0) if (GameControl.showmessage == 0) {
				GameControl.message = 7;
				GameControl.showmessage = 1;
			}
		}
	}

	public virtual void  OnTriggerExit ( Collider other  )
	{
		if (other.gameObject.tag == "near") sprite.Hide(true);
	}

}
