using System;
using UnityEngine;

/// <summary>
/// Slug enemy that turns to face the player and fires a pre-spawned blast left or right. It is
/// stomped from above, hurts on side contact, and loses power to fire, fireballs and balls.
/// </summary>
[Serializable]
public class eSlug : MonoBehaviour
{
	private RaycastHit hit;

	private GameControl gc;

	public PackedSprite sprite;

	private int mode;

	private int dir = -1;

	private int wait = -1;

	private float timer;

	private float g;

	private float zrot;

	private float pushx;

	public int power = 3;

	public GameObject fxslugblastL;

	public GameObject fxslugblastR;

	public GameObject newshotL;

	public GameObject newshotR;

	public float rad = 20f;

	private int isground;

	private int revert;

	private int flip = 1;

	private float bspeed;

	private SoundControl sc;

	public virtual void Start()
	{
		// Marks sounds 41, 4 and 10 as used by this enemy. These are the same ids passed to sc.sfx
		// below.
		GameControl.sn[41] = 1;
		GameControl.sn[4] = 1;
		GameControl.sn[10] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		// Each slug owns one left and one right blast object, created once and parked at x =
		// GameControl.off. Firing only moves that object into place, so a slug never has two
		// blasts of the same side in flight.
		newshotL = (GameObject)UnityEngine.Object.Instantiate(fxslugblastL, new Vector3((float)GameControl.off, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		newshotR = (GameObject)UnityEngine.Object.Instantiate(fxslugblastR, new Vector3((float)GameControl.off, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		sprite.SetColor(GameControl.levelcol);
		int num = 0;
		Vector3 vector = base.transform.position;
		vector.z = num;
		base.transform.position = vector;
		// Stays disabled until a "near" trigger enables it in OnTriggerEnter.
		enabled = false;
	}

	public virtual void Update()
	{
		// flip alternates between 1 and -1, so the ground-follow block at the end of Update runs
		// every other frame.
		if (GameControl.freeze != 0)
		{
			return;
		}
		flip *= -1;
		// Mode 0 is idle until the player comes within rad (20 units by default). OnTriggerExit
		// resets it to 0.
		if (mode == 0)
		{
			if (Vector3.Distance(base.transform.position, new Vector3((float)GameControl.px, (float)GameControl.py, 0f)) < rad)
			{
				mode = 1;
			}
			return;
		}
		// wait counts frames. It is set to 5 when a shot sound plays, so the blast is placed on
		// the fifth frame after that, giving the sound a head start. It keeps decreasing below 0,
		// so the wait == 0 test fires only once per shot.
		wait--;
		if (dir == -1)
		{
			// Fires only when the player is no lower than 6 units beneath the slug. The 2-second
			// timer limits it to one shot per 2 seconds.
			if (GameControl.py > base.transform.position.y - 6f)
			{
				if (GameControl.px > base.transform.position.x - 16f)
				{
					if (Time.realtimeSinceStartup > timer)
					{
						timer = Time.realtimeSinceStartup + 2f;
						sc.sfx(41, base.transform.position.x, base.transform.position.y);
						wait = 5;
					}
					if (wait == 0)
					{
						newshotL.transform.position = base.transform.position + new Vector3(0f, 2.2f, 0.5f);
					}
				}
			}
			// The 0.2 margin stops the slug flipping back and forth every frame when the player is
			// directly above it. Turning adds a 1-second delay before the next shot.
			if (GameControl.px > base.transform.position.x + 0.2f)
			{
				float num = (float)(-sprite.transform.localScale.x);
				Vector3 vector = sprite.transform.localScale;
				vector.x = num;
				sprite.transform.localScale = vector;
				timer = Time.realtimeSinceStartup + 1f;
				dir = 1;
			}
		}
		if (dir == 1)
		{
			if (GameControl.py > base.transform.position.y - 6f)
			{
				if (GameControl.px < base.transform.position.x + 16f && Time.realtimeSinceStartup > timer)
				{
					timer = Time.realtimeSinceStartup + 2f;
					sc.sfx(41, base.transform.position.x, base.transform.position.y);
					wait = 5;
				}
				if (wait == 0)
				{
					newshotR.transform.position = base.transform.position + new Vector3(1.5f, 2.3f, 1f);
				}
			}
			if (GameControl.px < base.transform.position.x - 0.2f)
			{
				float num2 = (float)(-sprite.transform.localScale.x);
				Vector3 vector2 = sprite.transform.localScale;
				vector2.x = num2;
				sprite.transform.localScale = vector2;
				timer = Time.realtimeSinceStartup + 1f;
				dir = -1;
			}
		}
		if (flip == -1)
		{
			bool flag = Physics.Raycast(base.transform.position + new Vector3(0f, 3f, 0f), Vector3.down, out hit);
			if (flag && hit.distance < 3.5f)
			{
				isground = 1;
				// Eases zrot a tenth of the way toward the negated w of the ground-normal rotation
				// each frame, smoothing the tilt.
				zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10f;
				g = 0f;
				// Moves a tenth of the way toward 0.25 below the hit point. Example: at y = 5 with
				// the hit at 4, y becomes 5 - (5 - 3.75)/10 = 4.875.
				float num3 = (float)base.transform.position.y - ((float)base.transform.position.y - ((float)hit.point.y - 0.25f)) / 10f;
				Vector3 vector3 = base.transform.position;
				vector3.y = num3;
				base.transform.position = vector3;
				float num4 = zrot * 0.5f;
				Quaternion quaternion = sprite.transform.rotation;
				quaternion.z = num4;
				sprite.transform.rotation = quaternion;
			}
			else
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, (float)((double)(-pushx) * 2.0));
				isground = 0;
				g += GameControl.grav * Time.deltaTime;
			}
			float num5 = (float)base.transform.position.y - g * Time.deltaTime;
			Vector3 vector4 = base.transform.position;
			vector4.y = num5;
			base.transform.position = vector4;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			enabled = true;
		}
		if (GameControl.freeze != 0)
		{
			return;
		}
		// A stomp needs the player more than 0.5 above the slug and rv below 0.5. Otherwise, side
		// contact only counts within ±0.5 in x.
		if (other.gameObject.tag == "Player" && GameControl.py > base.transform.position.y + 0.5f && (double)GameControl.rv < 0.5)
		{
			sc.flame(base.transform.position.x, base.transform.position.y);
			sc.sfx(4, base.transform.position.x, (float)(((double)base.transform.position.y - 1.0)));
			GameControl.onenem = 1;
			((Component)this).gameObject.active = false;
		}
		else if (other.gameObject.tag == "Player" && GameControl.px > base.transform.position.x - 0.5f && GameControl.px < base.transform.position.x + 0.5f)
		{
			GameControl.lifes--;
			sc.sfx(10, base.transform.position.x, base.transform.position.y);
			if (GameControl.px < base.transform.position.x)
			{
				GameControl.cdir = -1;
			}
			else
			{
				GameControl.cdir = 1;
			}
			GameControl.contact = 1;
		}
		// Only fire, fireball and ball tags deal damage. Any other collider stops here.
		if (!(other.gameObject.tag == "fire") && !(other.gameObject.tag == "fireball") && !(other.gameObject.tag == "ball"))
		{
			return;
		}
		// A fireball costs 2 power and is parked at GameControl.off so it can't hit twice. Fire
		// costs 1 power. A ball runs the fire branch as well, costing 1 + 4 = 5 in total.
		if (other.gameObject.tag == "fireball")
		{
			if (GameControl.px < base.transform.position.x)
			{
				sc.polar(other.gameObject.transform.position.x + 2f, other.gameObject.transform.position.y);
			}
			else
			{
				sc.polar(other.gameObject.transform.position.x - 2f, other.gameObject.transform.position.y);
			}
			int num = GameControl.off;
			Vector3 vector = other.gameObject.transform.position;
			vector.x = num;
			other.gameObject.transform.position = vector;
			if (isground != 0)
			{
				float num2 = base.transform.position.y + 0.5f;
				Vector3 vector2 = base.transform.position;
				vector2.y = num2;
				base.transform.position = vector2;
			}
			g = -2f;
			power -= 2;
			if (GameControl.px < base.transform.position.x)
			{
				pushx = 10f;
			}
			else
			{
				pushx = -10f;
			}
		}
		else
		{
			timer = Time.realtimeSinceStartup + 2f;
			if (isground != 0)
			{
				float num3 = base.transform.position.y + 0.5f;
				Vector3 vector3 = base.transform.position;
				vector3.y = num3;
				base.transform.position = vector3;
			}
			g = -2f;
			power--;
			if (GameControl.px < base.transform.position.x)
			{
				pushx = 10f;
			}
			else
			{
				pushx = -10f;
			}
		}
		if (other.gameObject.tag == "ball")
		{
			sprite.PlayAnim(1);
			power -= 4;
			bspeed = 0f;
			g += -8f;
			float num4 = base.transform.position.y + 1f;
			Vector3 vector4 = base.transform.position;
			vector4.y = num4;
			base.transform.position = vector4;
			if (GameControl.px < base.transform.position.x)
			{
				pushx = 15f;
			}
			else
			{
				pushx = -15f;
			}
		}
		// Power starts at 3, so one ball or two fireballs destroys the slug.
		if (power <= 0)
		{
			sc.flame(base.transform.position.x, base.transform.position.y);
			sc.flame(base.transform.position.x, base.transform.position.y);
			sc.sfx(4, base.transform.position.x, base.transform.position.y);
			sc.goldrain(3, base.transform.position.x, base.transform.position.y);
			((Component)this).gameObject.active = false;
		}
		else
		{
			sc.sfx(41, base.transform.position.x, base.transform.position.y);
		}
		// One gold drops on every hit, on top of the 3 dropped on destruction.
		sc.goldrain(1, base.transform.position.x, base.transform.position.y);
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			mode = 0;
			enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
