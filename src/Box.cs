/*
 * Keeps a level object resting on the ground below it and removes it when fire touches it. It
 * starts hidden and disabled, and a "near" trigger shows it and turns Update on until that trigger
 * leaves. Update eases it toward ground found by a downward raycast, or lets it fall under
 * GameControl.grav. A "fire" or "fireball" hit plays effects, moves it to x GameControl.off and
 * deactivates it.
 */
using System;
using UnityEngine;

[Serializable]
public class Box : MonoBehaviour
{
	public RaycastHit hit;

	private GameControl gc;

	public PackedSprite sprite;

	private float g;

	private float zrot;

	private float lastcoly;

	private int mode;

	private int flip;

	private int colwait;

	private int isground;

	private SoundControl sc;

	public Box()
	{
		flip = 1;
	}

	public virtual void Start()
	{
		// These are the same indices later passed to sc.sfx (87 and 4).
		GameControl.sn[87] = 1;
		GameControl.sn[4] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		sprite.Hide(true);
		Vector3 position = transform.position;
		position.z = -2f;
		transform.position = position;
		enabled = false;
	}

	public virtual void Update()
	{
		if (GameControl.freeze != 0 || mode != 0)
		{
			return;
		}
		// flip alternates between 1 and -1, so the ground raycast runs only every second frame.
		flip *= -1;
		if (flip == 1 && Physics.Raycast(transform.position + new Vector3(0f, 2f, 0f), Vector3.down, out hit) && hit.distance < 4f)
		{
			if (g > 2f)
			{
				sc.sfx(87, transform.position.x, transform.position.y);
			}
			isground = 1;
			zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 2f;
			g = 0f;
			// colwait is set to 2 and drops to 1 in the same frame, so falling resumes only when a
			// later raycast frame finds no ground within 4 units.
			colwait = 2;
			Vector3 position = transform.position;
			// Eases a third of the way toward 2 above the hit point. For example, y 5 over a hit
			// at 1 becomes 5 - (5 - 3) / 3 ≈ 4.33.
			position.y = transform.position.y - (transform.position.y - (hit.point.y + 2f)) / 3f;
			transform.position = position;
			Quaternion rotation = sprite.transform.rotation;
			rotation.z = zrot;
			sprite.transform.rotation = rotation;
		}
		colwait--;
		if (colwait < 0)
		{
			isground = 0;
			// A zero lastcoly counts as unset. Otherwise the box is kept at or above the y of the
			// last stored hit.
			if (lastcoly != 0f && transform.position.y < lastcoly)
			{
				Vector3 position = transform.position;
				position.y = lastcoly;
				transform.position = position;
			}
			lastcoly = hit.point.y;
			g += GameControl.grav * Time.deltaTime;
			transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			sprite.Hide(false);
			enabled = true;
		}
		if (!(other.gameObject.tag == "fire") && !(other.gameObject.tag == "fireball"))
		{
			return;
		}
		if (other.gameObject.tag == "fireball")
		{
			sc.polar(other.gameObject.transform.position.x, other.gameObject.transform.position.y);
		}
		sc.flame(transform.position.x, transform.position.y);
		sc.sfx(4, transform.position.x, transform.position.y);
		sc.goldrain(6, transform.position.x, transform.position.y);
		if (other.gameObject.tag == "fireball")
		{
			Vector3 position = other.gameObject.transform.position;
			position.x = -45;
			other.gameObject.transform.position = position;
		}
		sc.sfx(87, transform.position.x, transform.position.y);
		transform.position = new Vector3(GameControl.off, transform.position.y, transform.position.z);
		gameObject.active = false;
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
