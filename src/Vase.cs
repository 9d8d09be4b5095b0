using System;
using UnityEngine;

[Serializable]
public class Vase : MonoBehaviour
{
	private GameControl gc;

	public PackedSprite sprite;

	private SoundControl sc;

	public virtual void Start()
	{
		// sn[26] flags the break sound this vase plays through sc.sfx.
		GameControl.sn[26] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		((SpriteBase)sprite).SetColor(GameControl.levelcol);
		((SpriteBase)sprite).Hide(true);
		((Behaviour)this).enabled = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			((SpriteBase)sprite).Hide(false);
			((Behaviour)this).enabled = true;
		}
		// Fire, fireballs and balls all break the vase. Each hit drops 6 gold.
		if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
		{
			if (other.gameObject.tag == "fireball")
			{
				sc.polar(other.gameObject.transform.position.x, other.gameObject.transform.position.y);
			}
			// The flame appears half a unit below the vase's position.
			sc.flame(((Component)this).transform.position.x, ((Component)this).transform.position.y - 0.5f);
			sc.sfx((object)26, (object)((Component)this).transform.position.x, ((Component)this).transform.position.y);
			sc.goldrain(6, ((Component)this).transform.position.x, ((Component)this).transform.position.y);
			if (other.gameObject.tag == "fireball")
			{
				// Fireballs are sent to x = -45, out of play. Balls keep moving.
				int num = -45;
				Vector3 position = other.gameObject.transform.position;
				float num2 = (position.x = num);
				other.gameObject.transform.position = position;
			}
			((Component)this).gameObject.active = false;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			((SpriteBase)sprite).Hide(true);
			((Behaviour)this).enabled = false;
		}
	}
}
