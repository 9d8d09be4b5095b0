/*
 * Shows its sprite only while a "near" trigger overlaps. Any "fire" or "fireball" contact plays
 * flame, sound and gold effects and deactivates it.
 */
using System;
using UnityEngine;

[Serializable]
public class Sack : MonoBehaviour
{
	private GameControl gc;

	public GameObject fxflamm;

	public GameObject crystal;

	public GameObject fxwirbel;

	public PackedSprite sprite;

	private int mode;

	private SoundControl sc;

	public Sack()
	{
		mode = 1;
	}

	public virtual void Start()
	{
		// This matches the index 44 later passed to sc.sfx.
		GameControl.sn[44] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.Hide(true);
		sprite.SetColor(GameControl.levelcol);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			sprite.Hide(false);
		}
		// Unlike Vase, a "ball" doesn't break it and fireballs are left where they are.
		if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball")
		{
			sc.flame(transform.position.x, transform.position.y);
			sc.sfx(44, transform.position.x, transform.position.y);
			sc.goldrain(6, transform.position.x, transform.position.y);
			gameObject.active = false;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			sprite.Hide(true);
		}
	}
}
