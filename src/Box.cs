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
		// Setting sn entries 87 and 4 flags the sound slots this crate uses, the landing and burn
		// sounds played through sc.sfx.
		GameControl.sn[87] = 1;
		GameControl.sn[4] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		((SpriteBase)sprite).SetColor(GameControl.levelcol);
		((SpriteBase)sprite).Hide(true);
		Vector3 position = ((Component)this).transform.position;
		// z = -2 puts the crate in front of the level. Hidden and disabled until a "near" trigger
		// wakes it.
		float num = (position.z = -2f);
		((Component)this).transform.position = position;
		((Behaviour)this).enabled = false;
	}

	public virtual void Update()
	{
		if (GameControl.freeze != 0 || mode != 0)
		{
			return;
		}
		// flip alternates between 1 and -1, so the ground ray is cast only every other frame.
		flip *= -1;
		// The ray starts 2 units up, so hit.distance < 4 means ground within about 2 units below
		// the crate.
		if (flip == 1 && Physics.Raycast(((Component)this).transform.position + new Vector3(0f, 2f, 0f), Vector3.down, out hit) && hit.distance < 4f)
		{
			// The landing sound plays only when falling faster than 2, so resting contact stays
			// silent.
			if (g > 2f)
			{
				sc.sfx((object)87, (object)((Component)this).transform.position.x, ((Component)this).transform.position.y);
			}
			isground = 1;
			// Tilt eases halfway toward the w of the rotation between straight down and the ground
			// normal each time ground is found.
			zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 2f;
			g = 0f;
			// colwait = 2 covers the frame skipped by flip, so the crate is not treated as
			// airborne between casts.
			colwait = 2;
			// Closes a third of the gap to 2 units above the hit point. Example: y 5 and ground 2
			// moves y to 5 - (5 - 4) / 3, about 4.67.
			float num = ((Component)this).transform.position.y - (((Component)this).transform.position.y - (hit.point.y + 2f)) / 3f;
			Vector3 position = ((Component)this).transform.position;
			float num2 = (position.y = num);
			((Component)this).transform.position = position;
			float num3 = zrot;
			Quaternion rotation = ((Component)sprite).transform.rotation;
			float num4 = (rotation.z = num3);
			((Component)sprite).transform.rotation = rotation;
		}
		colwait--;
		if (colwait < 0)
		{
			isground = 0;
			// Keeps the crate from sinking below the last ground height. A height of exactly 0
			// counts as unset.
			if (lastcoly != 0f && ((Component)this).transform.position.y < lastcoly)
			{
				float num = lastcoly;
				Vector3 position = ((Component)this).transform.position;
				float num2 = (position.y = num);
				((Component)this).transform.position = position;
			}
			lastcoly = hit.point.y;
			// Gravity builds in g while airborne and is reset to 0 on landing.
			g += GameControl.grav * Time.deltaTime;
			float num3 = ((Component)this).transform.position.y - g * Time.deltaTime;
			Vector3 position2 = ((Component)this).transform.position;
			float num4 = (position2.y = num3);
			((Component)this).transform.position = position2;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			((SpriteBase)sprite).Hide(false);
			((Behaviour)this).enabled = true;
		}
		// Anything other than fire or fireball ends here. Both burn the crate.
		if (!(other.gameObject.tag == "fire") && !(other.gameObject.tag == "fireball"))
		{
			return;
		}
		if (other.gameObject.tag == "fireball")
		{
			sc.polar(other.gameObject.transform.position.x, other.gameObject.transform.position.y);
		}
		sc.flame(((Component)this).transform.position.x, ((Component)this).transform.position.y);
		sc.sfx((object)4, (object)((Component)this).transform.position.x, ((Component)this).transform.position.y);
		sc.goldrain(6, ((Component)this).transform.position.x, ((Component)this).transform.position.y);
		if (other.gameObject.tag == "fireball")
		{
			int num = -45;
			Vector3 position = other.gameObject.transform.position;
			// Sending the fireball to x = -45 takes it out of play instead of destroying it.
			float num2 = (position.x = num);
			other.gameObject.transform.position = position;
		}
		sc.sfx((object)87, (object)((Component)this).transform.position.x, ((Component)this).transform.position.y);
		int off = GameControl.off;
		Vector3 position2 = ((Component)this).transform.position;
		// The crate is moved to GameControl.off before deactivating, so its colliders leave the
		// play area.
		float num3 = (position2.x = off);
		((Component)this).transform.position = position2;
		((Component)this).gameObject.active = false;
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
