using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MessageTrigger : MonoBehaviour
{
	private GameControl gc;

	public int message;

	public virtual void Start()
	{
		((Renderer)((Component)this).renderer).enabled = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)"player, ", (object)GameControl.messagedone[message]), (object)","), (object)GameControl.showmessage));
			// A message shows only if it has not been done and no other message is on screen.
			// Otherwise the trigger stays active and can fire again on a later entry.
			if (GameControl.messagedone[message] == 0 && GameControl.showmessage == 0)
			{
				Debug.Log((object)"nomessage");
				GameControl.message = message;
				GameControl.showmessage = 1;
				((Component)this).gameObject.active = false;
			}
		}
	}
}
