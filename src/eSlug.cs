/*
 * An enemy that stays disabled until a trigger tagged "near" enables it, then idles in mode 0
 * until the player comes within rad. Once active, Update faces the player and, when the player is
 * in range and the cooldown has passed, plays a sound and five frames later moves one of two blast
 * objects created in Start next to it. Every other frame it eases onto the ground found by a
 * downward raycast, or falls under gravity. OnTriggerEnter handles stomps, side contact with the
 * player, and fire, fireball and ball hits, which lower power and knock it back until it is
 * removed. Leaving "near" resets mode and disables it.
 */
using System;
using UnityEngine;

[Serializable]
public class eSlug : MonoBehaviour
{
	/// <summary>
	/// Reused by the ground raycast in Update; only the latest result is read.
	/// </summary>
	private RaycastHit hit;

	private GameControl gc;

	public PackedSprite sprite;

	/// <summary>
	/// 0 while idle, 1 once the player has come within rad; OnTriggerExit sets it back to 0.
	/// </summary>
	private int mode;

	/// <summary>
	/// -1 when facing left, 1 when facing right; each change also mirrors the sprite's x scale.
	/// </summary>
	private int dir = -1;

	/// <summary>
	/// Frame countdown for placing a blast: set to 5 when the shot sound plays and decremented on
	/// each active frame, so the blast moves on the frame it reaches 0. Starting at -1 and only
	/// decreasing means it cannot hit 0 before the first sound.
	/// </summary>
	private int wait = -1;

	/// <summary>
	/// Realtime deadline for the next shot: two seconds after each shot, one second after each
	/// turn.
	/// </summary>
	private float timer;

	/// <summary>
	/// Vertical speed subtracted from y each settle pass; hits set it negative, which moves the
	/// slug up.
	/// </summary>
	private float g;

	private float zrot;

	/// <summary>
	/// Set to ±10 or ±15 by hits; this class only reads it to tilt the body while airborne, as a z
	/// angle of -2 * pushx degrees.
	/// </summary>
	private float pushx;

	/// <summary>
	/// Hit points: fire costs 1, fireball 2, ball 5 (1 from the non-fireball branch plus 4); at 0
	/// or below the slug is removed.
	/// </summary>
	public int power = 3;

	public GameObject fxslugblastL;

	public GameObject fxslugblastR;

	/// <summary>
	/// Replaced in Start by a fresh instance of fxslugblastL placed at x = GameControl.off; Update
	/// only moves it, it never creates another.
	/// </summary>
	public GameObject newshotL;

	public GameObject newshotR;

	public float rad = 20f;

	/// <summary>
	/// 1 when the last ground raycast was within reach; hits then lift the slug 0.5 before knocking
	/// it up.
	/// </summary>
	private int isground;

	private int revert;

	private int flip = 1;

	private float bspeed;

	private SoundControl sc;

	/// <summary>
	/// Sets GameControl.sn entries 41, 4 and 10, the same ids this class passes to sc.sfx. Ends
	/// disabled, so Update runs only after a "near" trigger enables it.
	/// </summary>
	public virtual void Start()
	{
		GameControl.sn[41] = 1;
		GameControl.sn[4] = 1;
		GameControl.sn[10] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		newshotL = (GameObject)UnityEngine.Object.Instantiate(fxslugblastL, new Vector3(GameControl.off, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		newshotR = (GameObject)UnityEngine.Object.Instantiate(fxslugblastR, new Vector3(GameControl.off, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		sprite.SetColor(GameControl.levelcol);
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0);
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
		// While idle, no movement or gravity is applied; after the switch to mode 1, this frame
		// still returns.
		if (mode == 0)
		{
			if (Vector3.Distance(base.transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) < rad)
			{
				mode = 1;
			}
			return;
		}
		wait--;
		if (dir == -1)
		{
			// Facing left, a shot needs the player no lower than y - 6 and to the right of x - 16.
			// A player further right than x + 0.2 makes the slug turn instead.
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
			if (GameControl.px > base.transform.position.x + 0.2f)
			{
				// Turning sets timer one second ahead, so no shot can start until a second after
				// the turn.
				sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
				timer = Time.realtimeSinceStartup + 1f;
				dir = 1;
			}
		}
		if (dir == 1)
		{
			if (GameControl.py > base.transform.position.y - 6f)
			{
				// Facing right, the range test and cooldown share one condition, and the blast
				// placement depends only on the height test and wait.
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
				sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
				timer = Time.realtimeSinceStartup + 1f;
				dir = -1;
			}
		}
		if (flip == -1)
		{
			// The ray starts 3 units above the pivot, so a hit distance under 3.5 means ground no
			// more than 0.5 below the pivot.
			bool hitGround = Physics.Raycast(base.transform.position + new Vector3(0f, 3f, 0f), Vector3.down, out hit);
			if (hitGround && hit.distance < 3.5f)
			{
				isground = 1;
				// zrot moves a tenth of the way toward minus the w of the rotation from down to
				// the surface normal; the sprite uses half of it as its raw quaternion z.
				zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10f;
				g = 0f;
				// Closes a tenth of the gap to 0.25 below the hit point per pass, e.g. 1 unit
				// above the target moves it down 0.1.
				base.transform.position -= new Vector3(0f, (base.transform.position.y - (hit.point.y - 0.25f)) / 10f, 0f);
				sprite.transform.rotation = new Quaternion(sprite.transform.rotation.x, sprite.transform.rotation.y, zrot * 0.5f, sprite.transform.rotation.w);
			}
			else
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, -pushx * 2f);
				isground = 0;
				g += GameControl.grav * Time.deltaTime;
			}
			// Runs in both branches; on ground g was just zeroed, so only the airborne case moves
			// here.
			base.transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Checked before the freeze test, so the slug is still enabled while the game is frozen.
		if (other.gameObject.tag == "near")
		{
			enabled = true;
		}
		if (GameControl.freeze != 0)
		{
			return;
		}
		// Stomp: the player is above y + 0.5 and GameControl.rv is below 0.5. The slug is removed
		// without using power.
		if (other.gameObject.tag == "Player" && GameControl.py > base.transform.position.y + 0.5f && GameControl.rv < 0.5)
		{
			sc.flame(base.transform.position.x, base.transform.position.y);
			sc.sfx(4, base.transform.position.x, base.transform.position.y - 1f);
			GameControl.onenem = 1;
			gameObject.active = false;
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
		if (!(other.gameObject.tag == "fire") && !(other.gameObject.tag == "fireball") && !(other.gameObject.tag == "ball"))
		{
			return;
		}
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
			other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
			// Lifting a grounded slug 0.5 while setting g = -2 gives an upward hop, so the next
			// ground raycast may miss and gravity takes over.
			if (isground != 0)
			{
				base.transform.position += new Vector3(0f, 0.5f, 0f);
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
				base.transform.position += new Vector3(0f, 0.5f, 0f);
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
		// A ball has already passed through the branch above, so its totals are power -5, g = -2 -
		// 8 = -10, and pushx overwritten to ±15.
		if (other.gameObject.tag == "ball")
		{
			sprite.PlayAnim(1);
			power -= 4;
			bspeed = 0f;
			g += -8f;
			base.transform.position += new Vector3(0f, 1f, 0f);
			if (GameControl.px < base.transform.position.x)
			{
				pushx = 15f;
			}
			else
			{
				pushx = -15f;
			}
		}
		if (power <= 0)
		{
			sc.flame(base.transform.position.x, base.transform.position.y);
			sc.flame(base.transform.position.x, base.transform.position.y);
			sc.sfx(4, base.transform.position.x, base.transform.position.y);
			sc.goldrain(3, base.transform.position.x, base.transform.position.y);
			gameObject.active = false;
		}
		else
		{
			sc.sfx(41, base.transform.position.x, base.transform.position.y);
		}
		// Runs on every damaging hit, including the one that deactivated the slug.
		sc.goldrain(1, base.transform.position.x, base.transform.position.y);
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			// Resetting mode means the player must come within rad again before the slug acts.
			mode = 0;
			enabled = false;
		}
	}
}
