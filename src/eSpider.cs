/*
 * An enemy that hangs in mode 1 until the player is below it and within rad horizontally, then
 * falls in mode 2 until a downward raycast finds ground, and then patrols in mode 3 between walls
 * and a limit of dist units either side of its start x. It stays disabled until a "near" trigger
 * enables it. While patrolling it ramps up speed, follows the ground, and every other frame asks
 * sc.into about its position, deactivating itself after a count once that returns non-zero.
 * OnTriggerEnter handles stomps, player contact, and fire, fireball and ball hits, which lower
 * power, knock it back and wake it if it is still hanging.
 */
using System;
using UnityEngine;

[Serializable]
public class eSpider : MonoBehaviour
{
	private RaycastHit hit;

	private GameControl gc;

	public PackedSprite sprite;

	/// <summary>
	/// 1 hanging, 2 falling, 3 patrolling; it only advances, through Update or a hit.
	/// </summary>
	private int mode = 1;

	/// <summary>
	/// Patrol speed: raised each frame while below 5, and reset to 0 on every turn or hit.
	/// </summary>
	private float bspeed;

	/// <summary>
	/// Patrol half-width around startx; Start replaces values below 1 with 100.
	/// </summary>
	public int dist;

	private int dir = -1;

	private int status;

	/// <summary>
	/// Horizontal detection half-width while hanging; widened to 40 when the drop starts.
	/// </summary>
	public float rad = 10f;

	public int power = 3;

	private float g;

	private float zrot;

	private float pushx;

	/// <summary>
	/// A value of 1 makes the first landing face right, after which it is cleared to 0.
	/// </summary>
	public int startdir = -1;

	private float startx;

	private int revert;

	private float lastcoly;

	/// <summary>
	/// 0 to 0.9 in steps of 0.1, added to every bspeed increment.
	/// </summary>
	private float speedvari;

	/// <summary>
	/// 0 until sc.into returns non-zero; it then counts up every other frame and removes the spider
	/// at 20.
	/// </summary>
	private int kill;

	private int flip = 1;

	private int shot;

	private SoundControl sc;

	public virtual void Start()
	{
		GameControl.sn[27] = 1;
		GameControl.sn[86] = 1;
		GameControl.sn[10] = 1;
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		startx = base.transform.position.x;
		sprite.SetColor(GameControl.levelcol);
		if (dist < 1)
		{
			dist = 100;
		}
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0);
		speedvari = UnityEngine.Random.Range(0, 10) * 0.1f;
		enabled = false;
	}

	public virtual void Update()
	{
		if (GameControl.freeze != 0)
		{
			return;
		}
		flip *= -1;
		// Detection runs on alternate frames only. For example, at x = 50 with rad 10, a player
		// between x 41 and 59 who is between 20 units below and 1 unit above starts the drop.
		if (mode == 1 && flip == 1)
		{
			if (GameControl.py < base.transform.position.y + 1f)
			{
				if (GameControl.py > base.transform.position.y - 20f)
				{
					if (GameControl.px > base.transform.position.x - rad)
					{
						if (GameControl.px < base.transform.position.x + rad)
						{
							mode = 2;
							rad = 40f;
						}
					}
				}
			}
		}
		if (mode == 2)
		{
			// The ray starts 2 units above the pivot, so a distance under 2.5 means ground within
			// 0.5 below. Landing gives a small hop: g = -3 and a 0.25 lift.
			bool landed = Physics.Raycast(base.transform.position + new Vector3(0f, 2f, 0f), Vector3.down, out hit);
			if (landed && hit.distance < 2.5f)
			{
				g = -3f;
				base.transform.position += new Vector3(0f, 0.25f, 0f);
				mode = 3;
				if (startdir == 1)
				{
					startdir = 0;
					dir = 1;
				}
				sc.sfx(27, base.transform.position.x, base.transform.position.y);
				sprite.PlayAnim(0);
			}
			else
			{
				g += GameControl.grav * Time.deltaTime;
			}
			base.transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
		}
		if (mode != 3)
		{
			return;
		}
		// With speedvari 0 it takes 67 frames of 0.075 to reach 5; with 0.9 it takes 6 frames and
		// can overshoot 5 by up to 0.975.
		if (bspeed < 5f)
		{
			bspeed += 0.075f + speedvari;
		}
		if (!sprite.IsAnimating())
		{
			sprite.PlayAnim(0);
		}
		if (dir == -1)
		{
			bool hitLeft = Physics.Raycast(base.transform.position + new Vector3(0f, 2f, 0f), -Vector3.right, out hit);
			// Turning right also requires zrot above -0.35. Otherwise it keeps facing left but
			// skips movement this frame. Against a wall, pushx is reversed and halved, e.g. -8
			// becomes 4.
			if ((hitLeft && hit.distance < 1.5) || (base.transform.position.x < startx - dist))
			{
				if (zrot > -0.35f)
				{
					sprite.PlayAnim(0);
					bspeed = 0f;
					dir = 1;
				}
				if (hitLeft && pushx < -0.1f)
				{
					pushx *= -0.5f;
				}
			}
			else if (dir == -1)
			{
				sprite.transform.localScale = new Vector3(1, sprite.transform.localScale.y, sprite.transform.localScale.z);
				// pushx is added here and again after both branches, so a walking frame moves by 2
				// * pushx * deltaTime.
				base.transform.position += new Vector3(-bspeed * Time.deltaTime, 0f, 0f);
				base.transform.position += new Vector3(pushx * Time.deltaTime, 0f, 0f);
			}
		}
		// A turn made in the branch above makes this branch run in the same frame.
		if (dir == 1)
		{
			bool hitRight = Physics.Raycast(base.transform.position + new Vector3(0f, 2f, 0f), Vector3.right, out hit);
			// Unlike the left turn, turning back to the left has no zrot test.
			if ((hitRight && hit.distance < 1.5) || (base.transform.position.x > startx + dist))
			{
				shot = -1;
				sprite.PlayAnim(0);
				dir = -1;
				bspeed = 0f;
				if (hitRight && pushx > 0.1f)
				{
					pushx *= -0.5f;
				}
			}
			else if (dir == 1)
			{
				sprite.transform.localScale = new Vector3(-1, sprite.transform.localScale.y, sprite.transform.localScale.z);
				base.transform.position += new Vector3(bspeed * Time.deltaTime, 0f, 0f);
				base.transform.position += new Vector3(pushx * Time.deltaTime, 0f, 0f);
			}
		}
		base.transform.position += new Vector3(pushx * Time.deltaTime, 0f, 0f);
		bool hitGround = Physics.Raycast(base.transform.position + new Vector3(0f, 2f, 0f), Vector3.down, out hit);
		if (hitGround && hit.distance < 2.5f)
		{
			// Same ground easing as the slug, except the sprite takes the full zrot. Landing with
			// g above 2 plays sound 86.
			zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10f;
			if (g > 2f)
			{
				sc.sfx(86, base.transform.position.x, base.transform.position.y);
			}
			g = 0f;
			base.transform.position -= new Vector3(0f, (base.transform.position.y - (hit.point.y - 0.25f)) / 10f, 0f);
			sprite.transform.rotation = new Quaternion(sprite.transform.rotation.x, sprite.transform.rotation.y, zrot, sprite.transform.rotation.w);
		}
		else
		{
			// Airborne gravity here is a fixed 20 per second squared, not GameControl.grav.
			g += 20f * Time.deltaTime;
		}
		if (flip == 1)
		{
			if (kill == 0)
			{
				// If sc.into returns 1, the spider is removed after 19 more alternate-frame
				// passes, about 38 frames.
				kill = sc.into(base.transform.position.x, base.transform.position.y);
			}
			else
			{
				kill++;
				if (kill >= 20)
				{
					gameObject.active = false;
				}
			}
		}
		// Knockback decays 10% per frame: 10 falls to about 1 after 22 frames.
		pushx *= 0.9f;
		base.transform.position -= new Vector3(0f, g * Time.deltaTime, 0f);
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
		// Stomp: the player must be more than 2 above the pivot with GameControl.rv below 0.5.
		if (other.gameObject.tag == "Player" && GameControl.py > base.transform.position.y + 2f && GameControl.rv < 0.5)
		{
			sc.flame(base.transform.position.x, base.transform.position.y);
			sc.sfx(4, base.transform.position.x, base.transform.position.y - 1f);
			GameControl.onenem = 1;
			gameObject.active = false;
		}
		else if (other.gameObject.tag == "Player")
		{
			// Any other player contact costs a life and makes the spider hop (g = -5, 1 unit up)
			// and slide 12 away from the player. cdir is set to the player's side.
			bspeed = 0f;
			sprite.PlayAnim(1);
			sc.sfx(27, base.transform.position.x, base.transform.position.y);
			GameControl.lifes--;
			g = -5f;
			base.transform.position += new Vector3(0f, 1f, 0f);
			if (GameControl.px < base.transform.position.x)
			{
				GameControl.cdir = -1;
				pushx = 12f;
			}
			else
			{
				GameControl.cdir = 1;
				pushx = -12f;
			}
			GameControl.contact = 1;
		}
		if (!(other.gameObject.tag == "fire") && !(other.gameObject.tag == "fireball") && !(other.gameObject.tag == "ball"))
		{
			return;
		}
		// Any damaging hit makes a hanging spider start falling.
		if (mode == 1)
		{
			mode = 2;
		}
		if (other.gameObject.tag == "fireball")
		{
			if (GameControl.px < base.transform.position.x)
			{
				sc.polar(base.transform.position.x + 1f, base.transform.position.y);
			}
			else
			{
				sc.polar(base.transform.position.x - 1f, base.transform.position.y);
			}
			// The fireball is moved to x = GameControl.off rather than destroyed.
			other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
			sprite.PlayAnim(1);
			power -= 2;
			bspeed = 0f;
			g += -6f;
			base.transform.position += new Vector3(0f, 1f, 0f);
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
			sprite.PlayAnim(1);
			power--;
			bspeed = 0f;
			g += -5f;
			if (GameControl.px < base.transform.position.x)
			{
				pushx = 10f;
			}
			else
			{
				pushx = -10f;
			}
		}
		// A ball has already run the non-fireball branch, so its totals are power -5, g raised by
		// -13, and pushx ±15.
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
			sc.flame(base.transform.position.x, base.transform.position.y + 1f);
			sc.sfx(4, base.transform.position.x, base.transform.position.y);
			sc.goldrain(3, base.transform.position.x, base.transform.position.y);
			gameObject.active = false;
		}
		else
		{
			sc.sfx(27, base.transform.position.x, base.transform.position.y);
		}
		sc.goldrain(1, base.transform.position.x, base.transform.position.y);
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			// mode is kept, so a spider that leaves and re-enters "near" continues from its
			// previous state.
			sprite.StopAnim();
			enabled = false;
		}
	}
}
