/*
 * Ends the level when a grounded player with lives left stands in this trigger. It sets
 * GameControl's fade and next-level flags, plays win music and deactivates itself.
 */
using System;
using UnityEngine;

[Serializable]
public class NextLevel : MonoBehaviour
{
	private GameControl gc;

	private SoundControl sc;

	public virtual void Start()
	{
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Player" && GameControl.lifes > 0 && GameControl.isground != 0 && GameControl.nextlevel != 1)
		{
			GameControl.countcrystals = 1;
			GameControl.fade = 1;
			GameControl.fader = 0;
			GameControl.nextlevel = 1;
			sc.musicwinlevel();
			GameControl.dead = -1;
			GameControl.selectmagic = -1;
			// GameOverMusic reads comingfromwin to choose audios[1].
			if (GameControl.chapter == 9)
			{
				GameControl.comingfromwin = 1;
			}
			gameObject.active = false;
		}
	}
}
