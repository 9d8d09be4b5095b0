/*
 * An invisible trigger that hands its message index to GameControl when the player enters, but
 * only if that message isn't done and none is showing, then deactivates itself.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageTrigger : MonoBehaviour
{
	private GameControl gc;

	public int message;

	public virtual void Start()
	{
		renderer.enabled = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Debug.Log("player, " + GameControl.messagedone[message] + "," + GameControl.showmessage);
			if (GameControl.messagedone[message] == 0 && GameControl.showmessage == 0)
			{
				Debug.Log("nomessage");
				GameControl.message = message;
				GameControl.showmessage = 1;
				gameObject.active = false;
			}
		}
	}
}
