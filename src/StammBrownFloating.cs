/*
 * Moves the fall sprite through three modes. Mode 0 bobs it around the start point, mode 1 sinks
 * it while the player stands on it, and mode 2 floats it back up to its starting height oy.
 * OnTriggerStay enters mode 1 when a ray below the player hits a "pStammB" collider, and
 * OnTriggerExit clears onit. Nothing moves unless isfloating is 1, and the component starts
 * disabled until a trigger enables it.
 */
using System;
using UnityEngine;

[Serializable]
public class StammBrownFloating : MonoBehaviour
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

	public int isfloating;

	private SoundControl sc;

	public StammBrownFloating()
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
		if (GameControl.freeze != 0 || isfloating != 1)
		{
			return;
		}
		if (mode == 0)
		{
			// sinus accumulates seconds. The sprite traces a 0.25-radius loop, with the cosine
			// offset by 1 radian from the sine.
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
			// Pulls x a tenth of the remaining offset back toward startx each frame, so 0.2 off
			// becomes 0.18.
			fall.transform.position -= new Vector3((fall.transform.position.x - startx) / 10f, 0f, 0f);
			// Sinks with a fifth of GameControl.grav, which is twice the rate Stammfloating uses.
			g += GameControl.grav * Time.deltaTime * 0.2f;
			fall.transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
			// While the player is on it, not jumping, within 8 units and under 2.5 above a
			// surface, the ground y under the player is written to GameControl.fixy.
			if (onit == 1 && GameControl.isjumping <= 0 && !(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) >= 8f) && Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0f), Vector3.down, out hit) && !(hit.distance >= 2.5f))
			{
				GameControl.fixy = hit.point.y;
			}
			// Sinking stops when a ray from 1.5 below and 2 forward in z hits within 1 unit, or
			// when the sprite is more than 5 below the player.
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
		// While onit is still 1, mode 2 falls straight back to mode 1, so rising waits until the
		// player leaves.
		if (onit == 1)
		{
			mode = 1;
			return;
		}
		// Subtracting a negative g moves the sprite up. After 2 seconds g is -0.5, so it rises 0.5
		// units per second, and g is capped near -10.
		if (!(g <= -10f))
		{
			g -= 0.25f * Time.deltaTime;
		}
		fall.transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
		// Once above oy it snaps to oy and restarts bobbing from sinus 0.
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
		if (isfloating != 1)
		{
			return;
		}
		enabled = true;
		// The player must be within 7 units horizontally and under 3 units above a "pStammB"
		// collider.
		if (!(GameControl.px <= transform.position.x - 7f) && !(GameControl.px >= transform.position.x + 7f) && other.gameObject.tag == "Player" && Physics.Raycast(new Vector3(GameControl.px, GameControl.py, 0f), Vector3.down, out hit) && !(hit.distance >= 3f) && hit.collider.gameObject.tag == "pStammB")
		{
			// soundy lets sfx 75 play only once until the player exits.
			if (soundy == 1)
			{
				soundy = 0;
				sc.sfx(75, GameControl.px, GameControl.py);
			}
			onit = 1;
			mode = 1;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			enabled = true;
		}
		if (other.gameObject.tag == "trigger")
		{
			enabled = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			soundy = 1;
			onit = 0;
		}
	}
}
