/*
 * A static hazard with no Update. On an unfrozen trigger entry by "Player", it plays sound 85,
 * costs a life and sets cdir to the player's side. Any unfrozen entry requests message 6 if that
 * message is not done and none is showing.
 */
using System;
using UnityEngine;

[Serializable]
public class eSpiky : MonoBehaviour
{
	private GameControl gc;

	private SoundControl sc;

	public virtual void Start()
	{
		GameControl.sn[85] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (GameControl.freeze != 0)
		{
			return;
		}
		if (other.gameObject.tag == "Player")
		{
			sc.sfx(85, base.transform.position.x, base.transform.position.y);
			if (GameControl.messagedone[6] == 0 && GameControl.showmessage == 0)
			{
				GameControl.message = 6;
				GameControl.showmessage = 1;
			}
			GameControl.lifes--;
			if (GameControl.px < base.transform.position.x)
			{
				GameControl.cdir = -1;
			}
			else
			{
				GameControl.cdir = 1;
			}
			GameControl.contact = 1;
		}
		if (GameControl.messagedone[6] == 0 && GameControl.showmessage == 0)
		{
			GameControl.message = 6;
			GameControl.showmessage = 1;
		}
	}
}
