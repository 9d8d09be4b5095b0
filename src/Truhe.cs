/*
 * Shows its sprite while a "near" trigger overlaps. The first "fire", "fireball" or "ball" hit
 * while the game isn't frozen plays its animation and effects. Unlike Vase and Sack it stays
 * active, and mode dropping from 1 to 0 stops it from triggering again.
 */
using System;
using UnityEngine;

[Serializable]
public class Truhe : MonoBehaviour
{
	private GameControl gc;

	public GameObject fxflamm;

	public GameObject fxgold;

	public PackedSprite sprite;

	private int mode;

	private SoundControl sc;

	public Truhe()
	{
		mode = 1;
	}

	public virtual void Start()
	{
		// This matches the index 43 passed to sc.sfx.
		GameControl.sn[43] = 1;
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
		if (GameControl.freeze == 0 && (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball") && mode == 1)
		{
			mode = 0;
			sprite.PlayAnim(0);
			// The flame is placed 1 unit above the object.
			sc.flame(transform.position.x, transform.position.y + 1f);
			sc.sfx(43, transform.position.x, transform.position.y);
			sc.goldrain(6, transform.position.x, transform.position.y);
			if (other.gameObject.tag == "fireball")
			{
				sc.polar(other.gameObject.transform.position.x, other.gameObject.transform.position.y);
				Vector3 position = other.gameObject.transform.position;
				// The fireball is moved to x GameControl.off after its effect is spawned at its
				// old position.
				position.x = GameControl.off;
				other.gameObject.transform.position = position;
			}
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
