/*
 * Moves the fall sprite through the same three modes as StammBrownFloating, without the isfloating
 * gate. Mode 0 bobs, mode 1 sinks while the player rides it, and mode 2 rises back to oy.
 * OnTriggerStay enters mode 1 when a ray below the player hits a "platte" collider. Mode 1 also
 * writes GameControl.pushy, which OnTriggerExit resets to 0 together with onit and soundy. The
 * component starts disabled until a trigger enables it.
 */
using System;
using UnityEngine;

[Serializable]
public class Stammfloating : MonoBehaviour
{
	public PackedSprite fall;

	private int mode;

	private GameControl gc;

	private float g;

	private float oy;

	private int onit;

	private RaycastHit hit;

	private int inwater;

	private int kill;

	private float starty;

	private float startx;

	private float sinus;

	private int soundy;

	private SoundControl sc;

	public Stammfloating()
	{
		soundy = 1;
	}

	public virtual void Start()
	{
		GameControl.sn[75] = 1;
		oy = fall.transform.position.y;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		fall.SetColor(GameControl.levelcol);
		starty = transform.position.y;
		startx = transform.position.x;
		enabled = false;
	}

	public virtual void Update()
	{
		if (GameControl.freeze != 0)
		{
			return;
		}
		if (mode == 0)
		{
			// sinus accumulates seconds to drive a 0.25-radius bobbing loop around startx and
			// starty.
			sinus = Time.deltaTime + sinus;
			fall.transform.position = new Vector3(fall.transform.position.x, starty + Mathf.Sin(sinus) * 0.25f, fall.transform.position.z);
			fall.transform.position = new Vector3(startx + Mathf.Cos(sinus + 1f) * 0.25f, fall.transform.position.y, fall.transform.position.z);
		}
		if (mode == 0)
		{
			return;
		}
		if (mode == 1)
		{
			// Each frame x closes a tenth of its offset from startx.
			fall.transform.position -= new Vector3((fall.transform.position.x - startx) / 10f, 0f, 0f);
			// Sinks with a tenth of GameControl.grav.
			g += GameControl.grav * Time.deltaTime * 0.1f;
			fall.transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
			// The player must stay inside a 6-by-6 box around this object, and leaving it clears
			// onit, which lets mode 2 start rising.
			if (!(GameControl.px <= transform.position.x - 3f) && !(GameControl.px >= transform.position.x + 3f) && !(GameControl.py <= transform.position.y - 3f) && !(GameControl.py >= transform.position.y + 3f))
			{
				// pushy takes this object's y only when GameControl.plat is 1, kill is 0 and
				// isjumping is below zero.
				if (onit == 1 && GameControl.plat == 1 && kill == 0 && GameControl.isjumping < 0)
				{
					GameControl.pushy = transform.position.y;
				}
			}
			else
			{
				onit = 0;
			}
			// Switches to rising when a ray from 1.5 below and 2 forward in z finds a surface
			// within 1 unit, or the sprite drops more than 5 below the player.
			if ((Physics.Raycast(fall.transform.position + new Vector3(0f, -1.5f, 2f), Vector3.down, out hit) && hit.distance < 1f) || (!(fall.transform.position.y >= GameControl.py - 5f)))
			{
				g = 0f;
				mode = 2;
			}
		}
		if (mode != 2)
		{
			return;
		}
		// A rider still on it sends mode 2 straight back to sinking.
		if (onit == 1)
		{
			mode = 1;
			return;
		}
		// g falls by 0.25 per second to about -10, and the negative g lifts the sprite.
		if (!(g <= -10f))
		{
			g -= 0.25f * Time.deltaTime;
		}
		fall.transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
		// Above oy it clamps to oy, resets g and sinus, and bobs again.
		if (fall.transform.position.y > oy)
		{
			kill = 0;
			fall.transform.position = new Vector3(fall.transform.position.x, oy, fall.transform.position.z);
			g = 0f;
			mode = 0;
			sinus = 0f;
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		enabled = true;
		// The player must be within 3 units vertically, within 6 horizontally and under 2.2 above
		// a "platte" collider.
		if (!(GameControl.py <= transform.position.y - 3f) && !(GameControl.py >= transform.position.y + 3f) && !(GameControl.px <= transform.position.x - 6f) && !(GameControl.px >= transform.position.x + 6f) && Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0f), Vector3.down, out hit) && !(hit.distance >= 2.2f) && hit.collider.gameObject.tag == "platte")
		{
			onit = 1;
			// The sound and mode change happen only on entry to mode 1, and soundy limits sfx 75
			// to once per visit.
			if (mode != 1)
			{
				if (soundy == 1)
				{
					soundy = 0;
					sc.sfx(75, GameControl.px, GameControl.py);
				}
				mode = 1;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			enabled = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			soundy = 1;
			GameControl.pushy = 0;
			onit = 0;
		}
	}
}
