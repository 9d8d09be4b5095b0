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
		// oy is the log's resting height, where it stops rising and returns to bobbing.
		oy = ((Component)fall).transform.position.y;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		((SpriteBase)fall).SetColor(GameControl.levelcol);
		// starty and startx are read from this object, while bobbing moves the separate fall
		// sprite. Setting y to starty moves fall off its own start height.
		starty = ((Component)this).transform.position.y;
		startx = ((Component)this).transform.position.x;
		((Behaviour)this).enabled = false;
	}

	public virtual void Update()
	{
		// Only logs with isfloating set to 1 do anything. Others stay inert and OnTriggerStay
		// returns early.
		if (GameControl.freeze != 0 || isfloating != 1)
		{
			return;
		}
		// Mode 0 bobs along a 0.25-unit circle path. Sin and Cos have a phase offset of 1 radian.
		if (mode == 0)
		{
			sinus = Time.deltaTime + sinus;
			float num = starty + Mathf.Sin(sinus) * 0.25f;
			Vector3 position = ((Component)fall).transform.position;
			float num2 = (position.y = num);
			((Component)fall).transform.position = position;
			float num3 = startx + Mathf.Cos(sinus + 1f) * 0.25f;
			Vector3 position2 = ((Component)fall).transform.position;
			float num4 = (position2.x = num3);
			((Component)fall).transform.position = position2;
		}
		if (mode == 0)
		{
			return;
		}
		if (mode == 1)
		{
			// Each frame removes a tenth of the x drift back toward startx. Example: 1 unit off
			// becomes 0.9.
			float num = ((Component)fall).transform.position.x - (((Component)fall).transform.position.x - startx) / 10f;
			Vector3 position3 = ((Component)fall).transform.position;
			float num2 = (position3.x = num);
			((Component)fall).transform.position = position3;
			// The log sinks at a fifth of normal gravity while ridden.
			g += GameControl.grav * Time.deltaTime * 0.2f;
			float num3 = ((Component)fall).transform.position.y - g * Time.deltaTime;
			Vector3 position4 = ((Component)fall).transform.position;
			float num4 = (position4.y = num3);
			((Component)fall).transform.position = position4;
			// While the player rides within 8 units, not jumping, and has ground under 2.5 units,
			// fixy pins the player's feet to the ground under them.
			if (onit == 1 && GameControl.isjumping <= 0 && !(Vector3.Distance(((Component)this).transform.position, new Vector3((float)GameControl.px, (float)GameControl.py, 0f)) >= 8f) && Physics.Raycast(new Vector3((float)GameControl.px, (float)GameControl.py, 0f), Vector3.down, out hit) && !(hit.distance >= 2.5f))
			{
				GameControl.fixy = hit.point.y;
			}
			// Sinking stops when something lies less than 1 unit below the log, or once the log is
			// 5 units below the player.
			if ((Physics.Raycast(((Component)fall).transform.position + new Vector3(0f, -1.5f, 2f), Vector3.down, out hit) && hit.distance < 1f) || (!(((Component)fall).transform.position.y >= (float)GameControl.py - 5f)))
			{
				g = 0f;
				mode = 2;
			}
		}
		if (mode != 2)
		{
			return;
		}
		// If the player is still on, go back to sinking. Mode 2 only runs once the player has
		// left.
		if (onit == 1)
		{
			mode = 1;
			return;
		}
		// g goes negative to make the log rise, capped at -10.
		if (!(g <= -10f))
		{
			g -= 0.25f * Time.deltaTime;
		}
		float num5 = ((Component)fall).transform.position.y - g * Time.deltaTime;
		Vector3 position5 = ((Component)fall).transform.position;
		float num6 = (position5.y = num5);
		((Component)fall).transform.position = position5;
		// Passing oy snaps the log back, clears its speed and restarts bobbing from phase 0.
		if (((Component)fall).transform.position.y > oy)
		{
			kill = 0;
			float num7 = oy;
			Vector3 position6 = ((Component)fall).transform.position;
			float num8 = (position6.y = num7);
			((Component)fall).transform.position = position6;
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
		((Behaviour)this).enabled = true;
		// Riding needs the player within 7 units in x and a ray hitting a "pStammB" collider less
		// than 3 units below.
		if (!((float)GameControl.px <= ((Component)this).transform.position.x - 7f) && !((float)GameControl.px >= ((Component)this).transform.position.x + 7f) && other.gameObject.tag == "Player" && Physics.Raycast(new Vector3((float)GameControl.px, (float)GameControl.py, 0f), Vector3.down, out hit) && !(hit.distance >= 3f) && hit.collider.gameObject.tag == "pStammB")
		{
			// soundy lets the splash play once per ride and is reset when the player leaves.
			if (soundy == 1)
			{
				soundy = 0;
				sc.sfx((object)75, (object)GameControl.px, (object)GameControl.py);
			}
			onit = 1;
			mode = 1;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			((Behaviour)this).enabled = true;
		}
		// A "trigger" object can also wake the log, not just "near".
		if (other.gameObject.tag == "trigger")
		{
			((Behaviour)this).enabled = true;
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
