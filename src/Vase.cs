/*
 * Shows its sprite while a "near" trigger overlaps. A "fire", "fireball" or "ball" contact plays
 * flame, sound and gold effects and then deactivates it.
 */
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
		// This matches the index 26 passed to sc.sfx.
		GameControl.sn[26] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		sprite.Hide(true);
		enabled = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			sprite.Hide(false);
			enabled = true;
		}
		if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
		{
			if (other.gameObject.tag == "fireball")
			{
				// The polar effect uses the fireball's position before the fireball is moved
				// below.
				sc.polar(other.gameObject.transform.position.x, other.gameObject.transform.position.y);
			}
			// The flame is placed 0.5 below the object.
			sc.flame(transform.position.x, transform.position.y - 0.5f);
			sc.sfx(26, transform.position.x, transform.position.y);
			sc.goldrain(6, transform.position.x, transform.position.y);
			if (other.gameObject.tag == "fireball")
			{
				Vector3 position = other.gameObject.transform.position;
				position.x = -45;
				other.gameObject.transform.position = position;
			}
			// Deactivating stops any further trigger callbacks, so the effects play only once.
			gameObject.active = false;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			sprite.Hide(true);
			enabled = false;
		}
	}
}
