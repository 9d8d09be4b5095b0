/*
 * Runs a physics-driven player character: each Update turns touch and accelerometer input into a
 * tilt value, applies drag and force to the Rigidbody, and raycasts down, sideways and up to find
 * ground, walls, hazards and ice blocks. It then eases the smok sprite, camera, sky, clouds and
 * HUD toward the body. Most shared state lives in static GameControl fields; onenem, outside,
 * hover, fixy and pushx are only read, counted down or cleared here, while px, py, isground and
 * isjumping are written back for other code. Touch hits reach dojump, dofire, detectball and
 * detectpause through the shared hit field, and the ice spell started in detectball makes later
 * frames call drawiphone, which places blocks with drawbox. Death, respawn, pause, the magic menu
 * and level end are sequenced by small frame counters such as died, respawn, sink, times and
 * wasontop.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

/// <summary>
/// Unity component: the engine runs the constructor, then Start once, then Update and LateUpdate
/// every frame, so values computed in Update can be corrected in LateUpdate before rendering.
/// </summary>
[Serializable]
public class PlayerScript : MonoBehaviour
{
	/// <summary>
	/// Every 30 real seconds its animation switches between 0 and 1. For its first 30 frames it is
	/// rescaled. It moves to y 999 whenever GameControl.unlocked is non-zero.
	/// </summary>
	public PackedSprite ingamebanner;

	/// <summary>
	/// Update keeps it at the banner's height, just right of the banner. A tap on it sets
	/// GameControl.buybuttonispressed, and the sound plays only if the flag was not already set.
	/// </summary>
	public PackedSprite ingameremove;

	/// <summary>
	/// Starts at 30 and counts down once per frame. For each of the first 30 frames the banner and
	/// button scale, colliders and position are recomputed from GameControl.upscale.
	/// </summary>
	private int updateingamebanner;

	/// <summary>
	/// Alternates between 0 and 1. It picks both the banner animation and which store page a banner
	/// tap opens.
	/// </summary>
	private int bannershown;

	/// <summary>
	/// Real-time deadline for the next banner switch, set 30 seconds ahead in Start and on each
	/// switch.
	/// </summary>
	private float bannertime;

	private GameControl gc;

	private SoundControl sc;

	private SystemManager sm;

	private float qy;

	/// <summary>
	/// Camera x and y. Update eases them toward the body each frame, and respawn jumps them to
	/// GameControl.respawnx and respawny.
	/// </summary>
	private float cx;

	private float cy;

	/// <summary>
	/// Target position for the smok sprite. posx eases halfway to the body x each frame. posy eases
	/// toward the ground hit or to 2 below the body.
	/// </summary>
	private float posx;

	private float posy;

	/// <summary>
	/// Real-time end of the level-end wait. A value of 0 means the wait has not started, so the
	/// first nextlevel frame sets it 3.5 seconds ahead.
	/// </summary>
	private float waitformusic;

	/// <summary>
	/// Shared counter reused by Start, drawiphone and detectball. drawiphone also compares it with
	/// input and finger as a touch-array index.
	/// </summary>
	private int i;

	/// <summary>
	/// 1 lets touch buttons act. 0 while paused, in the magic menu, or sinking after a hazard. Only
	/// menu and pause hits are processed then.
	/// </summary>
	private int steer;

	/// <summary>
	/// Facing: 1 is right and -1 is left. It is mirrored into the sign of smok's x scale and picks
	/// the side used for flame, rainbow and fireballs.
	/// </summary>
	private int dir;

	/// <summary>
	/// Horizontal drive. It is added as a force of tilt * 80 * deltaTime per frame. Buttons clamp
	/// it to ±3 in steps of 0.75, so a held button reaches full drive in four frames.
	/// </summary>
	private float tilt;

	private float fly;

	private float waitsome;

	private int spikes;

	/// <summary>
	/// -1 means the jump touch was released or the player landed. dojump sets it to 0 and refuses
	/// to jump until it is -1 again, so each press gives one jump.
	/// </summary>
	private int rejump;

	[NonSerialized]
	public static int bump;

	/// <summary>
	/// Countdown after a hazard hit. Each frame it becomes (int)(sink * 0.9). From 10 this gives 9,
	/// 8, 7, 6, 5, 4, 3, 2, 1, 0, so fall grows by 20 on each of those ten frames.
	/// </summary>
	private int sink;

	private int oldlifes;

	/// <summary>
	/// Phase and offset of the bob used while animation 2 plays. fsin shifts the flame, rainbow and
	/// fireball spawn heights.
	/// </summary>
	private float foff;

	private float fsin;

	/// <summary>
	/// Real-time gate: audios[11] plays on contact at most once every 15 seconds. Other contacts
	/// pick audios[1..5] at random instead.
	/// </summary>
	private float lastouch;

	/// <summary>
	/// Real-time gate: audios[12] plays at most once per second on contact.
	/// </summary>
	private float lastcrash;

	public int cdir;

	/// <summary>
	/// Created from smoksource in Start. Every frame its position is set from posx and posy instead
	/// of being parented, which is why it trails the body smoothly.
	/// </summary>
	public PackedSprite smok;

	public PackedSprite smoksource;

	public PackedSprite fxfire;

	public PackedSprite firesource;

	/// <summary>
	/// Parallax layers. They are placed at 0.8 and 0.5 of the camera x every frame.
	/// </summary>
	public GameObject sky;

	public GameObject clouds;

	/// <summary>
	/// Offset added to the orthographic size of 12. It starts at -8, so the first frame shows size
	/// 4.4 (-8 * 0.95 = -7.6). It then eases back to 12, snapping to 0 once within 0.02.
	/// </summary>
	private float zoom;

	private float nlzoom;

	/// <summary>
	/// Added to the divisor of the camera y easing, so a larger value makes the camera follow
	/// vertically more slowly. Sinking raises it, respawn halves it, and rebirth zeroes it.
	/// </summary>
	private float fall;

	/// <summary>
	/// 0 is normal play. 1 means a hazard was hit and the screen is fading. 2 means the body sits
	/// hidden at the respawn point until the camera arrives, then it returns to 0.
	/// </summary>
	private int respawn;

	/// <summary>
	/// 0 means no weapon effect. 1 means the flame sprite is animating beside smok. 2 means the
	/// rainbow is growing.
	/// </summary>
	private int fires;

	private int r;

	/// <summary>
	/// Camera lead terms. cfront tends toward minus the x velocity, so the camera aims ahead of
	/// motion. cup builds while falling and feeds cdown, which lowers the camera target.
	/// </summary>
	private float cfront;

	private float cdown;

	private float cup;

	/// <summary>
	/// -1 means idle. A contact sets it to 30. It counts down unless respawning. When it reaches 0
	/// the body and velocity are reset and it returns to -1.
	/// </summary>
	private int died;

	private float bottom;

	public float xspeed;

	/// <summary>
	/// Index of the animation last started on smok. Comparing against it stops the same animation
	/// from being restarted every frame. 7 is the "angel" clip.
	/// </summary>
	private int ani;

	/// <summary>
	/// 0 only between a ground check and the next frame. The else branch in Update sets it back to
	/// 1, and dojump requires 0, so only a body grounded last frame can jump.
	/// </summary>
	private int jump;

	private int iphon;

	/// <summary>
	/// Clips indexed 0 through 13 are played directly by this class.
	/// </summary>
	public AudioClip[] audios;

	/// <summary>
	/// Shared result of the latest raycast. detectball and detectpause read the collider from the
	/// touch raycast, so they must be called before any other ray overwrites it.
	/// </summary>
	private RaycastHit hit;

	/// <summary>
	/// dofire acts only when this is 0 and always sets it to 1. Update clears it just before each
	/// weapon-button press, so each new touch fires once.
	/// </summary>
	private int firedown;

	public PackedSprite rainbow;

	public PackedSprite rainbowsource;

	public GameObject rainbowCollider;

	public GameObject rainbowC;

	public float rainsize;

	public float rainalpha;

	/// <summary>
	/// Flipped between 1 and -1 every frame while the rainbow grows. The rainbow collider therefore
	/// sits at its target only on alternate frames.
	/// </summary>
	public int detectonce;

	/// <summary>
	/// Countdown decremented every frame and set to 5 by jumps, stomps and hits. While it is 0 or
	/// more, run, idle and fall animations and the landing reset of jump are held off.
	/// </summary>
	public int jumpani;

	/// <summary>
	/// State of the ice stroke: 0 means waiting for the first touch, 1 means drawing, and 2 means
	/// the stroke ended.
	/// </summary>
	private int once;

	/// <summary>
	/// 1 while the ice spell is active. Update then skips the touch buttons and calls drawiphone
	/// every frame.
	/// </summary>
	private int icedraw;

	public PackedSprite bubble;

	public PackedSprite bubblesource;

	/// <summary>
	/// Added to the player's y when a bubble starts, giving GameControl.bubbleheight. The bubble
	/// pops once it rises past that height.
	/// </summary>
	public float bubbleheight;

	public float bubsin;

	private float bubz;

	/// <summary>
	/// Pop scale. It starts at 1 and grows 5% per frame while alpha is 2 - bubplop. Past 1.9 (14
	/// frames, since 1.05^14 ≈ 1.98) the bubble is parked and reset.
	/// </summary>
	private float bubplop;

	/// <summary>
	/// Position the body is pinned to while GameControl.freeze is 1, and also on death and level
	/// end.
	/// </summary>
	private float freezex;

	private float freezey;

	/// <summary>
	/// -1 lets a new ice stroke begin. detectball leaves it at 20, so a stroke can only start after
	/// a frame with no touches resets it.
	/// </summary>
	private int finger;

	/// <summary>
	/// Value copied into Time.timeScale. In the menu or pause it shrinks ×0.8 per frame, taking 25
	/// frames to go from 2.5 to 0.01 or less. On resume it climbs 0.5 per frame and snaps to 2.5
	/// after five frames.
	/// </summary>
	private float times;

	public GameObject ballsource;

	public GameObject ball;

	private float ballsin;

	/// <summary>
	/// Ramps 0.05 per frame toward ±1 with facing. The orbit of the ball therefore reverses over
	/// about 40 frames instead of flipping at once.
	/// </summary>
	private float balldir;

	public GameObject newboxsource;

	/// <summary>
	/// Start fills indices 0 to 19 and drawbox indexes up to 19, so this array needs at least 20
	/// slots.
	/// </summary>
	public GameObject[] ice;

	public GameObject icetrailsource;

	public GameObject icetrail;

	/// <summary>
	/// Smoothed position of the icetrail marker. It moves halfway toward the current touch point on
	/// each stroke event.
	/// </summary>
	public float icetx;

	public float icety;

	/// <summary>
	/// Rise speed of the angel sprite after death. It grows 0.5% per frame.
	/// </summary>
	private float angel;

	private float angelsin;

	/// <summary>
	/// Real-time moment after which a dead or quitting player fades out.
	/// </summary>
	private float angelwait;

	private float flapoff;

	private GameObject HUD;

	/// <summary>
	/// Countdown while airborne. After the fall animation starts it is set to 10, which blocks
	/// restarting the fall animation and the idle animation for ten frames.
	/// </summary>
	private int lastfall;

	/// <summary>
	/// Frames left before the death burst effects play. It is set to 5 at game over.
	/// </summary>
	private int deadfx;

	/// <summary>
	/// Factor applied to falling velocity while the jump touch is held. It is reset to 0.9 on jump
	/// and creeps up by 0.1 per second toward 0.99, so the slowdown fades.
	/// </summary>
	private float flyd;

	private GameObject arcade;

	private GameObject balance;

	/// <summary>
	/// fingerId of the touch holding each button, or -1. It lets Moved and Ended events match the
	/// finger that pressed.
	/// </summary>
	private int leftbut;

	private int rightbut;

	private int jumpbut;

	/// <summary>
	/// Real-time end of the jump buffer. A jump press stays loaded for 0.25 seconds and dojump is
	/// retried every frame until it succeeds or the time passes.
	/// </summary>
	private float jumptime;

	private int touch;

	private int addpow;

	private GUIsprites gs;

	private int jumploaded;

	/// <summary>
	/// Ground grace counter. It is 5 or 6 on ground and counts down in the air, and dojump accepts
	/// any positive value, so a jump still works a few frames after leaving a ledge.
	/// </summary>
	private int onground;

	/// <summary>
	/// Extra downward offset of the HUD. It starts at 4 and shrinks ×0.92 per frame, so the HUD
	/// slides in. It is pushed back up to 10 while the menu or pause is open.
	/// </summary>
	private float comein;

	private float oldzoom;

	/// <summary>
	/// Set to 1 when quitting from pause. The dead branch then fades music and skips the angel
	/// sequence.
	/// </summary>
	private int quitgame;

	private float smp;

	/// <summary>
	/// Set to 1 while LateUpdate pins the body to GameControl.fixy. On the first frame without fixy
	/// it drops to 0 and gravity is restored.
	/// </summary>
	private int wasontop;

	/// <summary>
	/// Flips between 1 and -1 every frame so the side ground rays and wall rays alternate between
	/// left and right.
	/// </summary>
	private int flip;

	/// <summary>
	/// Ensures the level-end sound pair plays only once.
	/// </summary>
	private int coinsound;

	/// <summary>
	/// Extra divisor on the camera y easing. Each jump sets it to 5, and it decays 2% per frame
	/// while falling faster than 1.
	/// </summary>
	private float camslow;

	/// <summary>
	/// Countdown decremented every frame. detectball sets it to 20 so a new bubble cannot pop in
	/// its first 20 frames.
	/// </summary>
	private int bubblesave;

	private int contact;

	private float pushx;

	private float qx;

	/// <summary>
	/// Touch-array index of the touch that began the ice stroke, or -1.
	/// </summary>
	private int input;

	/// <summary>
	/// Endpoints of the ice segment being placed: (p1, p2) to (p3, p4). pp and qq hold values
	/// during the swap in drawbox.
	/// </summary>
	private float p1;

	private float p2;

	private float p3;

	private float p4;

	private float pp;

	private float qq;

	private int co;

	/// <summary>
	/// Number of ice blocks placed in the current stroke. It is capped at 20, the size filled in
	/// Start.
	/// </summary>
	private int boxes;

	public PlayerScript()
	{
		updateingamebanner = 30;
		i = -1;
		steer = 1;
		dir = 1;
		fly = 1f;
		rejump = -1;
		oldlifes = -1;
		zoom = -8;
		died = -1;
		rainsize = 1f;
		rainalpha = 1f;
		bubbleheight = 10f;
		finger = -1;
		times = 2f;
		angel = 1f;
		flapoff = 1f;
		flyd = 0.9f;
		leftbut = -1;
		rightbut = -1;
		jumpbut = -1;
		comein = 4f;
		flip = 1;
		coinsound = 1;
	}

	public virtual void Start()
	{
		// The cap is 45 frames per second. Many effects here step per frame rather than by
		// deltaTime, so their speed depends on this.
		Application.targetFrameRate = 45;
		// With GameControl.unlocked at 1, the fireball spell and 50 fireballs are granted. dofire
		// also never spends fireballs in that case.
		if (GameControl.unlocked == 1)
		{
			GameControl.magic[1] = 50;
			GameControl.allspells[0] = 1;
			GameControl.fireball = 50;
		}
		// 2.5 is the resting value that times returns to after menus and pause.
		Time.timeScale = 2.5f;
		// Marks a fixed set of GameControl.sn entries. Most of these indices match the numbers
		// later passed to sc.sfx.
		GameControl.sn[7] = 1;
		GameControl.sn[1] = 1;
		GameControl.sn[32] = 1;
		GameControl.sn[51] = 1;
		GameControl.sn[60] = 1;
		GameControl.sn[63] = 1;
		GameControl.sn[54] = 1;
		GameControl.sn[58] = 1;
		GameControl.sn[52] = 1;
		GameControl.sn[53] = 1;
		GameControl.sn[59] = 1;
		GameControl.sn[65] = 1;
		GameControl.sn[62] = 1;
		GameControl.sn[57] = 1;
		GameControl.sn[89] = 1;
		GameControl.outside = 0;
		GameControl.magmaactive = 0;
		GameControl.respawnx = 0;
		GameControl.respawny = 0;
		GameControl.nextlevel = 0;
		comein = 4f;
		gs = (GUIsprites)GameObject.Find("GUIgame").GetComponent(typeof(GUIsprites));
		gs.Updatelifes();
		gs.Updatescore();
		gs.Updatecrystals();
		// Helper sprites are created at GameControl.off from the player. Throughout this class, an
		// object moved to x = off - 5 is put away until needed.
		fxfire = (PackedSprite)UnityEngine.Object.Instantiate(firesource, transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0f, 0f, 0f));
		smok = (PackedSprite)UnityEngine.Object.Instantiate(smoksource, transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0f, 0f, 0f));
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		GameControl.fade = -1;
		GameControl.fader = 1;
		smok.SetColor(GameControl.levelcol);
		rainbow = (PackedSprite)UnityEngine.Object.Instantiate(rainbowsource, transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0f, 0f, 0f));
		rainbowC = (GameObject)UnityEngine.Object.Instantiate(rainbowCollider, transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0f, 0f, 0f));
		bubble = (PackedSprite)UnityEngine.Object.Instantiate(bubblesource, transform.position + new Vector3(GameControl.off - 5, 0.5f, 1.5f), Quaternion.Euler(0f, 0f, 0f));
		ball = (GameObject)UnityEngine.Object.Instantiate(ballsource, transform.position + new Vector3(GameControl.off - 5, 0.5f, 1.5f), Quaternion.Euler(0f, 0f, 0f));
		// Prebuilds the pool of 20 ice blocks that the ice spell repositions.
		for (i = 0; i < 20; i++)
		{
			ice[i] = (GameObject)UnityEngine.Object.Instantiate(newboxsource, new Vector3(GameControl.off - 5, 9f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}
		icetrail = (GameObject)UnityEngine.Object.Instantiate(icetrailsource, transform.position + new Vector3(GameControl.off - 5, 0.5f, 1.5f), Quaternion.Euler(0f, 0f, 0f));
		HUD = GameObject.Find("HUD");
		// The controller setting picks which input object is moved to x = off - 5.
		if (GameControl.controler == 1)
		{
			arcade = GameObject.Find("Balance");
			Vector3 arcadePosition = arcade.transform.position;
			arcadePosition.x = GameControl.off - 5;
			arcade.transform.position = arcadePosition;
		}
		else
		{
			balance = GameObject.Find("Arcade");
			Vector3 balancePosition = balance.transform.position;
			balancePosition.x = GameControl.off - 5;
			balance.transform.position = balancePosition;
		}
		sky = GameObject.Find("sky");
		clouds = GameObject.Find("clouds");
		// The first banner switch happens 30 real seconds after start.
		bannertime = Time.realtimeSinceStartup + 30;
	}

	public virtual void Update()
	{
		if (GameControl.unlocked != 0)
		{
			Vector3 bannerPosition = ingamebanner.transform.position;
			bannerPosition.y = 999f;
			ingamebanner.transform.position = bannerPosition;
			Vector3 removePosition = ingameremove.transform.position;
			removePosition.y = 999f;
			ingameremove.transform.position = removePosition;
		}
		// Once the deadline passes, the banner alternates between animation 0 and 1 and sets the
		// next deadline.
		if (!(Time.realtimeSinceStartup <= bannertime))
		{
			bannertime = Time.realtimeSinceStartup + 30;
			bannershown++;
			if (bannershown > 1)
			{
				bannershown = 0;
			}
			ingamebanner.PlayAnim(bannershown);
		}
		if (updateingamebanner > 0)
		{
			updateingamebanner--;
			Vector3 bannerScale = ingamebanner.transform.localScale;
			bannerScale.x = GameControl.upscale * 0.95f;
			ingamebanner.transform.localScale = bannerScale;
			bannerScale = ingamebanner.transform.localScale;
			bannerScale.y = GameControl.upscale * 0.95f;
			ingamebanner.transform.localScale = bannerScale;
			Vector3 removeScale = ingameremove.transform.localScale;
			removeScale.x = GameControl.upscale * 0.95f;
			ingameremove.transform.localScale = removeScale;
			removeScale = ingameremove.transform.localScale;
			removeScale.y = GameControl.upscale * 0.95f;
			ingameremove.transform.localScale = removeScale;
			BoxCollider bannerCollider = (BoxCollider)ingamebanner.GetComponent(typeof(BoxCollider));
			BoxCollider removeCollider = (BoxCollider)ingameremove.GetComponent(typeof(BoxCollider));
			bannerCollider.size = new Vector3(ingamebanner.width, ingamebanner.height, 0.1f);
			bannerCollider.center = new Vector3(0f, (0f - ingamebanner.height) * 0.5f, 0f);
			// The button's collider is 1.5 times the sprite width and twice its height, giving a
			// larger tap area than the banner's.
			removeCollider.size = new Vector3(ingameremove.width * 1.5f, ingameremove.height * 2, 0.1f);
			removeCollider.center = new Vector3(0f, (0f - ingameremove.height) * 0.5f, 0f);
			Vector3 removePosition = ingameremove.transform.position;
			removePosition.x = ingamebanner.width / 2 + 4 + GameControl.upscale * 2;
			ingameremove.transform.position = removePosition;
			removePosition = ingameremove.transform.position;
			removePosition.y = ingamebanner.transform.position.y;
			ingameremove.transform.position = removePosition;
		}
		// Alternates every frame, splitting the side raycasts between left and right.
		flip *= -1;
		// Applies a pending bump: sets the upward speed, lifts the body by 1 so the ground ray
		// misses, and marks a ten-frame jump.
		if (bump > 0)
		{
			Vector3 bumpVelocity = rigidbody.velocity;
			bumpVelocity.y = bump;
			rigidbody.velocity = bumpVelocity;
			rigidbody.MovePosition(new Vector3(rigidbody.transform.position.x, rigidbody.transform.position.y + 1, 0.5f));
			bump = -1;
			GameControl.isjumping = 10;
			jump = 1;
			smok.PlayAnim(2);
			ani = 2;
		}
		// While a jump is young, hover and fixy are cleared so a platform cannot catch the body.
		// LateUpdate also zeroes downward speed during this time.
		if (GameControl.isjumping > 0)
		{
			GameControl.hover = 0;
			GameControl.fixy = 0;
			rigidbody.useGravity = true;
		}
		// Counts down every frame with no floor, so the value only matters relative to 0 and 6.
		GameControl.isjumping--;
		// The magic menu or pause slows time geometrically and turns off gravity. Once time is
		// nearly stopped, freeze is set and the current position is captured for pinning.
		if (GameControl.selectmagic == 1 || GameControl.paused == 1)
		{
			if (!(comein >= 10f))
			{
				comein += 1f;
				Physics.gravity = new Vector3(0f, 0f, 0f);
				if (!(comein <= 10f))
				{
					comein = 10f;
				}
			}
			if (!(times <= 0.01f))
			{
				times *= 0.8f;
				Time.timeScale = times;
			}
			else if (GameControl.freeze == 0)
			{
				GameControl.freeze = 1;
				freezex = transform.position.x;
				freezey = transform.position.y;
			}
		}
		else if (!(times >= 2.5f))
		{
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			times += 0.5f;
			Time.timeScale = times;
			if (!(times <= 2.25f))
			{
				times = 2.5f;
				Time.timeScale = times;
				if (GameControl.dead == 0)
				{
					GameControl.freeze = 0;
					steer = 1;
				}
			}
		}
		// Everything from here to the end of this block runs only while alive.
		if (GameControl.dead == 0)
		{
			iphon = 1;
			// Tilt decays each frame, faster in the air (×0.6) than grounded or hovering (×0.8).
			// Input below then rebuilds it.
			if (GameControl.isground != 0 || GameControl.hover > 0)
			{
				tilt *= 0.8f;
			}
			else
			{
				tilt *= 0.6f;
			}
			int touchIndex = 0;
			UnityEngine.Touch[] touches = UnityEngine.Input.touches;
			int length = touches.Length;
			while (touchIndex < length)
			{
				// Only new touches are raycast against UI colliders. hit keeps the result for the
				// helper methods called below.
				if (touches[touchIndex].phase == TouchPhase.Began && Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(touches[touchIndex].position.x, touches[touchIndex].position.y, 0f)), out hit, float.PositiveInfinity))
				{
					if (hit.collider.gameObject.name == "ingamebanner")
					{
						sc.sfx(0, GameControl.px, GameControl.py);
						Debug.Log("ingamebanner!!");
						if (bannershown == 0)
						{
							Application.OpenURL("market://details?id=com.example.promo_first");
						}
						if (bannershown == 1)
						{
							Application.OpenURL("market://details?id=com.example.promo_second");
						}
					}
					if (hit.collider.gameObject.name == "ingameremove")
					{
						Debug.Log("ingameremove!!");
						if (!GameControl.buybuttonispressed)
						{
							sc.sfx(0, GameControl.px, GameControl.py);
							GameControl.buybuttonispressed = true;
						}
					}
					// Movement buttons are accepted only when steering is enabled and no ice
					// stroke is active.
					if (steer == 1 && icedraw == 0)
					{
						// With controller 1, on-screen run buttons record the pressing finger and
						// flip the sprite at once.
						if (GameControl.controler == 1)
						{
							if (hit.collider.gameObject.name == "runleft" && leftbut == -1)
							{
								leftbut = touches[touchIndex].fingerId;
								dir = -1;
								Vector3 faceScale = smok.transform.localScale;
								faceScale.x = -1f;
								smok.transform.localScale = faceScale;
							}
							if (hit.collider.gameObject.name == "runright" && rightbut == -1)
							{
								rightbut = touches[touchIndex].fingerId;
								dir = 1;
								Vector3 faceScale = smok.transform.localScale;
								faceScale.x = 1f;
								smok.transform.localScale = faceScale;
							}
						}
						// A jump press is buffered for 0.25 real seconds, and dojump is tried
						// right away.
						if (hit.collider.gameObject.name == "HUD_arrowUP")
						{
							jumptime = Time.realtimeSinceStartup + 0.25f;
							jumploaded = 1;
							jumpbut = touches[touchIndex].fingerId;
							dojump();
						}
						if (hit.collider.gameObject.name == "HUD_weapon")
						{
							// Clearing firedown just before dofire lets exactly one shot fire per
							// new touch.
							firedown = 0;
							dofire();
						}
						// Menu and pause taps are checked after the buttons, using the same hit.
						detectball();
						detectpause();
					}
					else if (GameControl.dead == 0 && icedraw == 0)
					{
						detectball();
						detectpause();
					}
				}
				// A finger sliding off its run button releases it. Sliding straight onto the
				// opposite button transfers the hold and flips facing.
				if (touches[touchIndex].phase == TouchPhase.Moved)
				{
					if (leftbut != -1 && leftbut == touches[touchIndex].fingerId)
					{
						if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(touches[touchIndex].position.x, touches[touchIndex].position.y, 0f)), out hit, float.PositiveInfinity))
						{
							if (hit.collider.gameObject.name != "runleft")
							{
								leftbut = -1;
							}
							if (hit.collider.gameObject.name == "runright" && rightbut == -1)
							{
								rightbut = touches[touchIndex].fingerId;
								dir = 1;
								Vector3 faceScale = smok.transform.localScale;
								faceScale.x = 1f;
								smok.transform.localScale = faceScale;
								leftbut = -1;
							}
						}
						else
						{
							leftbut = -1;
						}
					}
					if (rightbut != -1 && rightbut == touches[touchIndex].fingerId)
					{
						if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(touches[touchIndex].position.x, touches[touchIndex].position.y, 0f)), out hit, float.PositiveInfinity))
						{
							if (hit.collider.gameObject.name != "runright")
							{
								rightbut = -1;
							}
							if (hit.collider.gameObject.name == "runleft" && leftbut == -1)
							{
								leftbut = touches[touchIndex].fingerId;
								dir = -1;
								Vector3 faceScale = smok.transform.localScale;
								faceScale.x = -1f;
								smok.transform.localScale = faceScale;
								rightbut = -1;
							}
						}
						else
						{
							rightbut = -1;
						}
					}
				}
				// Lifting a finger releases its button. Lifting the jump finger re-arms jumping
				// and stops the held-jump slowdown.
				if (touches[touchIndex].phase == TouchPhase.Ended || touches[touchIndex].phase == TouchPhase.Canceled)
				{
					if (leftbut == touches[touchIndex].fingerId)
					{
						leftbut = -1;
					}
					if (rightbut == touches[touchIndex].fingerId)
					{
						rightbut = -1;
					}
					if (jumpbut == touches[touchIndex].fingerId)
					{
						rejump = -1;
					}
				}
				touchIndex++;
			}
			// Keeps retrying a buffered jump each frame until it succeeds or 0.25 seconds pass.
			// This catches presses made just before landing.
			if (!(Time.realtimeSinceStartup >= jumptime))
			{
				if (jumploaded == 1)
				{
					dojump();
				}
			}
			else
			{
				jumploaded = 0;
			}
			// Tilt mode reads the negated accelerometer y, scaled ×10 on ground and ×5 in the air.
			// For example, a y of -0.3 on the ground gives a tilt of 3.
			if (GameControl.controler != 1)
			{
				if (GameControl.isground != 0)
				{
					tilt = (0f - UnityEngine.Input.acceleration.y) * 10f;
				}
				else
				{
					tilt = (0f - UnityEngine.Input.acceleration.y) * 5f;
				}
			}
			if (icedraw == 1)
			{
				drawiphone();
			}
			// Held run buttons push tilt 0.75 per frame toward ±3.
			if (leftbut != -1 && !(tilt <= -3f))
			{
				tilt -= 0.75f;
				if (!(tilt >= -3f))
				{
					tilt = -3f;
				}
			}
			if (rightbut != -1 && !(tilt >= 3f))
			{
				tilt += 0.75f;
				if (!(tilt <= 3f))
				{
					tilt = 3f;
				}
			}
			// Near-zero tilt while grounded or hovering acts as a brake: x speed is halved and
			// tilt reduced.
			if (!(tilt <= -1f) && !(tilt >= 1f) && (GameControl.isground != 0 || GameControl.hover > 0) && (!(rigidbody.velocity.x <= -1f) || !(rigidbody.velocity.x >= -1f)))
			{
				Vector3 slowVelocity = rigidbody.velocity;
				slowVelocity.x = rigidbody.velocity.x * 0.5f;
				rigidbody.velocity = slowVelocity;
				tilt *= 0.75f;
			}
			// Horizontal drag is applied up to three times per frame: once always, again above |3|
			// and again above |6|. In tilt mode, vx 8 becomes 7.44, then 6.92, then 6.43. With
			// controller 1 the factor is 0.95.
			if (iphon == 1)
			{
				if (GameControl.controler != 1)
				{
					Vector3 dragVelocity = rigidbody.velocity;
					dragVelocity.x = rigidbody.velocity.x * 0.93f;
					rigidbody.velocity = dragVelocity;
					if (!(rigidbody.velocity.x <= 3f) || !(rigidbody.velocity.x >= -3f))
					{
						dragVelocity = rigidbody.velocity;
						dragVelocity.x = rigidbody.velocity.x * 0.93f;
						rigidbody.velocity = dragVelocity;
					}
					if (!(rigidbody.velocity.x <= 6f) || !(rigidbody.velocity.x >= -6f))
					{
						dragVelocity = rigidbody.velocity;
						dragVelocity.x = rigidbody.velocity.x * 0.93f;
						rigidbody.velocity = dragVelocity;
					}
				}
				else
				{
					Vector3 dragVelocity = rigidbody.velocity;
					dragVelocity.x = rigidbody.velocity.x * 0.95f;
					rigidbody.velocity = dragVelocity;
					if (!(rigidbody.velocity.x <= 3f) || !(rigidbody.velocity.x >= -3f))
					{
						dragVelocity = rigidbody.velocity;
						dragVelocity.x = rigidbody.velocity.x * 0.95f;
						rigidbody.velocity = dragVelocity;
					}
					if (!(rigidbody.velocity.x <= 6f) || !(rigidbody.velocity.x >= -6f))
					{
						dragVelocity = rigidbody.velocity;
						dragVelocity.x = rigidbody.velocity.x * 0.95f;
						rigidbody.velocity = dragVelocity;
					}
				}
			}
			if (jump == 1)
			{
				// While rising after a jump whose touch was released, upward speed is cut ×0.9 per
				// frame, so short taps give lower jumps. Bumps and pushy skip this.
				if (bump == 0 && rejump == -1 && !(rigidbody.velocity.y <= 0f) && GameControl.pushy == 0)
				{
					Vector3 riseVelocity = rigidbody.velocity;
					riseVelocity.y = rigidbody.velocity.y * 0.9f;
					rigidbody.velocity = riseVelocity;
				}
			}
			else
			{
				// Any frame that starts with jump at 0 sets it back to 1. It becomes 0 again only
				// if the ground check below succeeds.
				jump = 1;
				GameControl.plat = 0;
			}
			rigidbody.AddForce(new Vector3(tilt * 80f * Time.deltaTime, 0f, 0f));
			// Run animation starts when tilt and velocity agree past ±0.5 on the ground and no
			// jump animation is holding.
			if (!(tilt >= -0.5f) && !(rigidbody.velocity.x >= -0.5f) && GameControl.isground != 0 && jumpani < 0 && ani != 1)
			{
				ani = 1;
				smok.PlayAnim(1);
			}
			if (!(tilt <= 0.5f) && !(rigidbody.velocity.x <= 0.5f) && GameControl.isground != 0 && jumpani < 0 && ani != 1)
			{
				ani = 1;
				smok.PlayAnim(1);
			}
			// Facing flips only past a tilt of ±0.25, so small jitter does not turn the sprite.
			if (!(tilt >= -0.25f) && dir == 1)
			{
				dir = -1;
				Vector3 faceScale = smok.transform.localScale;
				faceScale.x = -1f;
				smok.transform.localScale = faceScale;
			}
			if (!(tilt <= 0.25f) && dir == -1)
			{
				dir = 1;
				Vector3 faceScale = smok.transform.localScale;
				faceScale.x = 1f;
				smok.transform.localScale = faceScale;
			}
			bool groundBelow = Physics.Raycast(transform.position, Vector3.down, out hit);
			// Ground counts within 2.2 below, but not while isjumping is 6 or more. That skips the
			// jump frame and the four after it, so the ray does not re-land the body at once.
			if (groundBelow && !(hit.distance >= 2.2f) && GameControl.isjumping < 6)
			{
				onground = 5;
				if (GameControl.isground != 0 || GameControl.hover > 0)
				{
					if (!(rigidbody.velocity.x <= -0.5f) && !(rigidbody.velocity.x >= 0.5f) && ani != 0 && jumpani < 0 && lastfall < 0)
					{
						ani = 0;
						smok.PlayAnim(0);
					}
					if (ani == 1 && !smok.IsAnimating())
					{
						ani = 0;
					}
				}
				// A bubble touching ground within 2 pops.
				if (!(hit.distance >= 2f) && !(GameControl.bubble <= 0))
				{
					bubbleplatz();
				}
				foff = 0;
				fsin = 0;
				if (GameControl.hover == 0)
				{
					// The sprite's target y eases a third of the way per frame toward 0.25 below
					// the ground hit.
					posy -= (posy - (hit.point.y - 0.25f)) / 3;
				}
				// First grounded frame after being airborne: clears jump state and bump and marks
				// isground. The landing sound plays if the body was falling faster than 4.
				if (GameControl.isground == 0 && GameControl.hover == 0)
				{
					jumpbut = -1;
					if (ani != 0 && jumpani < 0)
					{
						smok.PlayAnim(0);
						ani = 0;
					}
					if (iphon == 1)
					{
						rejump = -1;
					}
					bump = 0;
					GameControl.isground = 1;
					if (!(rigidbody.velocity.y >= -4f))
					{
						audio.PlayOneShot(audios[8]);
					}
					ani = 0;
				}
				// Re-enables dojump for the next frame unless a jump animation is still holding.
				if (jumpani < 0)
				{
					jump = 0;
				}
			}
			else
			{
				onground--;
				GameControl.isground = 0;
				GameControl.plat = 0;
				// Airborne, the sprite target eases halfway toward 2 below the body.
				posy -= (posy - (transform.position.y - 2f)) / 2;
				lastfall--;
				// Starts the fall animation once the previous animation has finished. If the jump
				// touch is still held, the downward speed is reduced ×0.75.
				if (!smok.IsAnimating() && lastfall < 0 && GameControl.freeze == 0 && jumpani < 0 && !(GameControl.bubble > 0))
				{
					audio.PlayOneShot(audios[0]);
					ani = 3;
					smok.PlayAnim(3);
					if (rejump != -1 && GameControl.pushy == 0)
					{
						if (bump != -1)
						{
							Vector3 fallVelocity = rigidbody.velocity;
							fallVelocity.y = rigidbody.velocity.y * 0.75f;
							rigidbody.velocity = fallVelocity;
						}
					}
					lastfall = 10;
				}
				// Holding jump while falling scales downward speed by flyd each frame, which slows
				// the descent.
				if (rejump != -1 && ani == 3 && GameControl.hover == 0)
				{
					Vector3 flyVelocity = rigidbody.velocity;
					flyVelocity.y = rigidbody.velocity.y * flyd;
					rigidbody.velocity = flyVelocity;
					if (!(flyd >= 0.99f))
					{
						flyd += 0.1f * Time.deltaTime;
					}
				}
				rigidbody.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				if (jump == 0)
				{
					jump = 1;
					GameControl.plat = 0;
				}
				// On alternate frames a ray from 1.5 to the left or right counts as ground within
				// 1.5, so standing on a ledge edge still reads as grounded.
				if (flip == -1)
				{
					bool groundLeft = Physics.Raycast(transform.position + new Vector3(-1.5f, 0f, 0f), Vector3.down, out hit);
					if (groundLeft && !(hit.distance >= 1.5f))
					{
						onground = 5;
						GameControl.isground = 1;
					}
				}
				else
				{
					bool groundRight = Physics.Raycast(transform.position + new Vector3(1.5f, 0f, 0f), Vector3.down, out hit);
					if (groundRight && !(hit.distance >= 1.5f))
					{
						onground = 5;
						GameControl.isground = 1;
					}
				}
			}
			if (GameControl.isground != 0 || GameControl.hover > 0)
			{
				onground = 6;
				fly = 1f;
				// Shows tutorial message 0 in tilt mode when tilt is above 5 on ground, if that
				// message has not been shown.
				if (!(tilt <= 5f) && GameControl.tutorial == 1 && GameControl.controler != 1 && iphon == 1 && GameControl.overlay != 2 && GameControl.messagedone[0] == 0 && GameControl.showmessage == 0)
				{
					GameControl.message = 0;
					GameControl.showmessage = 1;
				}
			}
			// Leaving the play area starts the same fade and respawn as a hazard, without losing a
			// life.
			if (GameControl.outside == 1)
			{
				GameControl.outside = 0;
				if (respawn == 0)
				{
					GameControl.fade = 1;
					respawn = 1;
					sink = 10;
					GameControl.nocontactsfx = 1;
					GameControl.contact = 2;
				}
			}
			// An upward ray from 1 below the body detects things overlapping it. Ice blocks hit
			// this way are moved to x = off - 5, and a rising body bounces down at 75% speed.
			bool hitAbove = Physics.Raycast(transform.position + new Vector3(0f, -1f, 0f), Vector3.up, out hit);
			if (hitAbove && !(hit.distance >= 3f))
			{
				if (!(GameControl.bubble <= 0))
				{
					bubbleplatz();
				}
				if (hit.collider.gameObject.tag == "ice")
				{
					Vector3 icePosition = hit.collider.gameObject.transform.position;
					icePosition.x = GameControl.off - 5;
					hit.collider.gameObject.transform.position = icePosition;
					if (!(rigidbody.velocity.y <= 0f))
					{
						Vector3 bounceVelocity = rigidbody.velocity;
						bounceVelocity.y = rigidbody.velocity.y * -0.75f;
						rigidbody.velocity = bounceVelocity;
						sc.sfx(7, GameControl.px, GameControl.py);
						sc.fxsmoke(transform.position.x, transform.position.y + 1.5f);
					}
				}
			}
			// Hazards are checked within 6 when airborne, or on every other frame when grounded.
			// Each starts the fade only if no respawn is already running.
			if ((GameControl.isground == 0 || flip == -1) && hitAbove && !(hit.distance >= 6f))
			{
				if (hit.collider.gameObject.tag == "water")
				{
					steer = 0;
					GameControl.isground = 0;
					if (respawn == 0)
					{
						GameControl.fade = 1;
						sc.splash(transform.position.x, hit.point.y);
						sc.sfx(1, transform.position.x, transform.position.y);
						respawn = 1;
						GameControl.lifes--;
						gs.Updatelifes();
						sink = 10;
						GameControl.nocontactsfx = 1;
						GameControl.contact = 2;
					}
				}
				if (hit.collider.gameObject.tag == "lava")
				{
					steer = 0;
					GameControl.isground = 0;
					if (respawn == 0)
					{
						GameControl.fade = 1;
						sc.fxsmoke(transform.position.x, hit.point.y);
						sc.sfx(32, transform.position.x, transform.position.y);
						sc.flame(transform.position.x, transform.position.y - 2f);
						respawn = 1;
						GameControl.lifes--;
						sink = 10;
						GameControl.nocontactsfx = 1;
						GameControl.contact = 2;
					}
				}
				if (hit.collider.gameObject.tag == "death")
				{
					steer = 0;
					GameControl.isground = 0;
					if (respawn == 0)
					{
						GameControl.fade = 1;
						respawn = 1;
						GameControl.lifes--;
						gs.Updatelifes();
						sink = 10;
						GameControl.nocontactsfx = 1;
						// Death contact uses code 3, which plays audios[1] in the contact handler.
						// Water and lava use 2.
						GameControl.contact = 3;
					}
				}
			}
			// Bouncing off an enemy lifts the body 2, sets upward speed 8 and starts the jump
			// animation.
			if (GameControl.onenem == 1)
			{
				Vector3 enemyPosition = transform.position;
				enemyPosition.y = transform.position.y + 2f;
				transform.position = enemyPosition;
				GameControl.onenem = 0;
				Vector3 enemyVelocity = rigidbody.velocity;
				enemyVelocity.y = 8f;
				rigidbody.velocity = enemyVelocity;
				jumpani = 5;
				ani = 2;
				smok.PlayAnim(2);
				jump = 1;
			}
			// Wall checks alternate sides but always run on the side tilt pushes toward. A wall
			// within 2.2 damps inward speed ×0.7 and snaps the body to exactly 2.2 from it.
			if (flip == -1 || !(tilt >= 0f))
			{
				bool wallLeft = Physics.Raycast(transform.position + new Vector3(0f, 0.75f, 0f), -Vector3.right, out hit);
				if (wallLeft && !(hit.distance >= 2.2f))
				{
					if (!(rigidbody.velocity.x >= 0f))
					{
						Vector3 wallVelocity = rigidbody.velocity;
						wallVelocity.x = rigidbody.velocity.x * 0.7f;
						rigidbody.velocity = wallVelocity;
					}
					if (!(GameControl.bubble <= 0))
					{
						bubbleplatz();
					}
					Vector3 wallPosition = transform.position;
					wallPosition.x = hit.point.x + 2.2f;
					transform.position = wallPosition;
				}
			}
			if (flip == 1 || !(tilt <= 0f))
			{
				bool wallRight = Physics.Raycast(transform.position + new Vector3(0f, 0.75f, 0f), Vector3.right, out hit);
				if (wallRight && !(hit.distance >= 2.2f))
				{
					if (!(rigidbody.velocity.x <= 0f))
					{
						Vector3 wallVelocity = rigidbody.velocity;
						wallVelocity.x = rigidbody.velocity.x * 0.7f;
						rigidbody.velocity = wallVelocity;
					}
					if (!(GameControl.bubble <= 0))
					{
						bubbleplatz();
					}
					Vector3 wallPosition = transform.position;
					wallPosition.x = hit.point.x - 2.2f;
					transform.position = wallPosition;
				}
			}
			// Camera lead: cfront moves 1/75 of the way toward -vx each frame. Since the camera
			// targets x - cfront, at vx 6 it settles 6 ahead.
			cfront -= (cfront + rigidbody.velocity.x) / 75f;
			// While falling, cup grows 0.002 per frame and accumulates into cdown, which lowers
			// the camera target. Both decay each frame.
			if (respawn < 1)
			{
				if (jump == 1 && !(rigidbody.velocity.y >= 0f))
				{
					cup += 0.002f;
				}
				cdown += cup;
			}
			cup *= 0.98f;
			cdown *= 0.95f;
			// While the bubble timer runs, the body floats up about 2 units per second with a
			// sway, vertical speed is cancelled, and the bubble wobbles around the sprite.
			if (!(GameControl.bubble <= 0))
			{
				if (ani != 5)
				{
					bubble.RevertToStatic();
					smok.PlayAnim(5);
					ani = 5;
				}
				bubsin += Time.deltaTime * 3f;
				bubble.transform.position = new Vector3(posx, posy + 1.5f + Mathf.Sin(bubsin) * 0.25f, -0.5f);
				bubble.transform.localScale = new Vector3(1f + Mathf.Sin(bubsin) * 0.1f - Mathf.Sin(bubsin * 0.5f) * 0.1f, 1f + Mathf.Cos(bubsin) * 0.1f - Mathf.Sin(bubsin * 0.5f) * 0.1f, 1f);
				Vector3 bubbleVelocity = rigidbody.velocity;
				bubbleVelocity.y = 0f;
				rigidbody.velocity = bubbleVelocity;
				Vector3 floatPosition = transform.position;
				floatPosition.y = transform.position.y + (2f + Mathf.Sin(bubsin * 0.5f)) * Time.deltaTime;
				transform.position = floatPosition;
				floatPosition = transform.position;
				floatPosition.x = transform.position.x + Mathf.Cos(bubsin * 0.25f) * Time.deltaTime;
				transform.position = floatPosition;
				GameControl.bubble -= Time.deltaTime;
				Vector3 bubbleScale = smok.transform.localScale;
				bubbleScale.x = 0.75f + Mathf.Sin(bubsin * 0.5f) * Time.deltaTime;
				smok.transform.localScale = bubbleScale;
				bubbleScale = smok.transform.localScale;
				bubbleScale.y = 0.75f + Mathf.Cos(bubsin * 0.5f) * Time.deltaTime;
				smok.transform.localScale = bubbleScale;
				bubbleVelocity = rigidbody.velocity;
				bubbleVelocity.x = rigidbody.velocity.x * 0.96f;
				rigidbody.velocity = bubbleVelocity;
				bubz -= Mathf.Sin(bubsin * 0.25f);
				bubz *= 0.9f;
				smok.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, bubz));
				// The bubble pops when its timer drops below 0 or it rises past the stored
				// ceiling.
				if (GameControl.bubble < 0 || !(bubble.transform.position.y <= GameControl.bubbleheight))
				{
					bubbleplatz();
				}
			}
			if (!(bubplop <= 0f))
			{
				bubplop *= 1.05f;
				bubble.SetColor(new Color(1f, 1f, 1f, 2f - bubplop));
				bubble.transform.localScale = new Vector3(bubplop, bubplop, 1f);
				if (!(bubplop <= 1.9f))
				{
					Vector3 plopPosition = bubble.transform.position;
					plopPosition.x = GameControl.off - 5;
					bubble.transform.position = plopPosition;
					bubble.SetColor(new Color(1f, 1f, 1f, 1f));
					bubplop = 0;
				}
			}
			// The ball orbits smok on an ellipse 10 wide and 6 tall. Its direction of travel
			// follows balldir.
			if (GameControl.ball > 0)
			{
				ball.active = true;
				if (dir == -1)
				{
					if (!(balldir <= -1f))
					{
						balldir -= 0.05f;
					}
				}
				else if (!(balldir >= 1f))
				{
					balldir += 0.05f;
				}
				ballsin += balldir * 3f * Time.deltaTime;
				Vector3 ballPosition = ball.transform.position;
				ballPosition.x = smok.transform.position.x + Mathf.Sin(ballsin) * 10f;
				ball.transform.position = ballPosition;
				ballPosition = ball.transform.position;
				ballPosition.y = smok.transform.position.y + Mathf.Cos(ballsin) * 6f;
				ball.transform.position = ballPosition;
			}
			else
			{
				// With no ball active, it is moved to y = off - 5 and deactivated.
				Vector3 ballPosition = ball.transform.position;
				ballPosition.y = GameControl.off - 5;
				ball.transform.position = ballPosition;
				ball.active = false;
			}
			posx -= (posx - transform.position.x) / 2;
			smok.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			Vector3 smokPosition = smok.transform.position;
			smokPosition.x = posx;
			smok.transform.position = smokPosition;
			// While wasontop is positive, LateUpdate sets the sprite's y, so it is left alone
			// here.
			if (wasontop <= 0)
			{
				smokPosition = smok.transform.position;
				smokPosition.y = posy;
				smok.transform.position = smokPosition;
			}
			smokPosition = smok.transform.position;
			smokPosition.z = 1f;
			smok.transform.position = smokPosition;
			Vector3 playerPosition = transform.position;
			playerPosition.z = 0f;
			transform.position = playerPosition;
		}
		// From here on the code runs every frame, alive or dead. Earthquake offsets decay ×0.9 per
		// frame.
		GameControl.earthquakex *= 0.9f;
		GameControl.earthquakey *= 0.9f;
		// Camera x moves a sixth of the gap each frame. From cx 0 with the body at 12 and no lead,
		// it moves 2.
		cx -= (cx - transform.position.x + cfront) / 6f;
		// The vertical divisor grows with fall and camslow, so after jumps and while sinking the
		// camera follows more slowly.
		cy -= (cy - (transform.position.y + 2f) + cdown) / (6f + fall + camslow);
		Camera.main.transform.position = new Vector3(cx + GameControl.earthquakex, cy + GameControl.earthquakey, -20f);
		sky.transform.position = new Vector3(cx * 0.8f, cy - 1f, 12f);
		clouds.transform.position = new Vector3(cx * 0.5f, cy * 0.5f - 4f, 6f);
		if (!(rigidbody.velocity.y >= -1f))
		{
			camslow *= 0.98f;
		}
		if (GameControl.dead == 1)
		{
			contact = 0;
			GameControl.invultime = 0;
			GameControl.invul = 1;
			if (GameControl.nextlevel == 1)
			{
				GameControl.nextlevel = 0;
			}
		}
		// While invulnerable, the sprite blinks with alpha between 0.25 and 1. When
		// invulnerability ends, the level color returns.
		if (!(GameControl.invultime <= 0))
		{
			smok.SetColor(new Color(1f, 1f, 1f, Mathf.Abs(Mathf.Cos(GameControl.invultime * 5f)) * 0.75f + 0.25f));
			// A normal contact during invulnerability only knocks the body 6 away from
			// GameControl.cdir. Clearing contact here stops the hit handler below from seeing it.
			if (GameControl.invul == 1 && GameControl.contact == 1)
			{
				if (GameControl.cdir > 0)
				{
					Vector3 knockVelocity = rigidbody.velocity;
					knockVelocity.x = 6f;
					rigidbody.velocity = knockVelocity;
				}
				if (GameControl.cdir < 0)
				{
					Vector3 knockVelocity = rigidbody.velocity;
					knockVelocity.x = -6f;
					rigidbody.velocity = knockVelocity;
				}
				Vector3 knockPosition = transform.position;
				knockPosition.x = transform.position.x + GameControl.cdir * 0.5f;
				transform.position = knockPosition;
				GameControl.contact = 0;
			}
			GameControl.invultime -= Time.deltaTime;
			if (!(GameControl.invultime >= 0f))
			{
				smok.SetColor(GameControl.levelcol);
				GameControl.invul = 0;
			}
		}
		// Handles a contact: pops any bubble, pushes the body away and up, and starts the 30-frame
		// died countdown. Only code 1 adds the pop-up speed, sounds and 2 seconds of
		// invulnerability.
		if (GameControl.contact > 0 && died <= 0)
		{
			bubbleplatz();
			if (GameControl.contact < 2)
			{
				Vector3 hitVelocity = rigidbody.velocity;
				hitVelocity.y = 6f;
				rigidbody.velocity = hitVelocity;
			}
			Vector3 hitPosition = transform.position;
			hitPosition.x = transform.position.x + GameControl.cdir * 0.5f;
			transform.position = hitPosition;
			hitPosition = transform.position;
			hitPosition.y = transform.position.y + 1f;
			transform.position = hitPosition;
			if (GameControl.cdir > 0)
			{
				Vector3 pushVelocity = rigidbody.velocity;
				pushVelocity.x = 6f;
				rigidbody.velocity = pushVelocity;
			}
			if (GameControl.cdir < 0)
			{
				Vector3 pushVelocity = rigidbody.velocity;
				pushVelocity.x = -6f;
				rigidbody.velocity = pushVelocity;
			}
			GameControl.isground = 0;
			died = 30;
			smok.PlayAnim(4);
			ani = 4;
			jumpani = 5;
			if (GameControl.contact == 3)
			{
				audio.PlayOneShot(audios[1]);
			}
			if (GameControl.contact == 1)
			{
				// A hazard that also raises a code-1 contact has set nocontactsfx, which skips the
				// crash sound once.
				if (GameControl.nocontactsfx == 1)
				{
					GameControl.nocontactsfx = 0;
				}
				else if (!(Time.realtimeSinceStartup <= lastcrash))
				{
					lastcrash = Time.realtimeSinceStartup + 1f;
					audio.PlayOneShot(audios[12]);
				}
				if (!(Time.realtimeSinceStartup <= lastouch))
				{
					lastouch = Time.realtimeSinceStartup + 15f;
					audio.PlayOneShot(audios[11]);
				}
				else
				{
					// Random.Range with integer bounds excludes the top, so this picks one of
					// audios[1] to audios[5].
					r = UnityEngine.Random.Range(1, 6);
					audio.PlayOneShot(audios[r]);
				}
				GameControl.invul = 1;
				GameControl.invultime = 2f;
			}
			jump = 1;
			GameControl.contact = 0;
		}
		if (GameControl.dead == 0)
		{
			if (died > 0)
			{
				// During a respawn the camera lead halves each frame and zoom steps down 0.25.
				// Combined with the ×0.95 easing below, zoom settles near -4.75, a size of about
				// 7.25.
				if (respawn > 0)
				{
					cfront *= 0.5f;
					cdown *= 0.5f;
					if (!(zoom <= -10f))
					{
						if (!(zoom <= 0f))
						{
							zoom = 0;
						}
						zoom -= 0.25f;
					}
				}
				// Without a respawn, died simply counts down. With one, it holds until the fade is
				// nearly complete, then the camera jumps to the respawn point and died ends.
				if (respawn < 1)
				{
					died--;
				}
				else if (!(GameControl.fader <= 0.95f))
				{
					cx = GameControl.respawnx;
					cy = GameControl.respawny;
					Vector3 respawnVelocity = rigidbody.velocity;
					respawnVelocity.y = 0.25f;
					rigidbody.velocity = respawnVelocity;
					tilt = 0f;
					died = 0;
				}
				if (sink > 0)
				{
					tilt *= 0.75f;
					fall += 20f;
					Vector3 sinkVelocity = rigidbody.velocity;
					sinkVelocity.x = rigidbody.velocity.x * 0.8f;
					rigidbody.velocity = sinkVelocity;
					sink = (int)(sink * 0.9f);
				}
			}
			else if (respawn == 2)
			{
				jump = 0;
				rejump = -1;
				fall *= 0.5f;
				GameControl.invul = 1;
				GameControl.invultime = 1.25f;
				Vector3 spawnPosition = transform.position;
				spawnPosition.x = GameControl.respawnx;
				transform.position = spawnPosition;
				spawnPosition = transform.position;
				spawnPosition.y = GameControl.respawny;
				transform.position = spawnPosition;
				tilt = 0f;
				Vector3 spawnVelocity = rigidbody.velocity;
				spawnVelocity.x = 0f;
				rigidbody.velocity = spawnVelocity;
				spawnVelocity = rigidbody.velocity;
				spawnVelocity.y = 0f;
				rigidbody.velocity = spawnVelocity;
				smok.Hide(true);
				pushx = 0f;
				if (!(cx <= GameControl.px - 25) && !(cx >= GameControl.px + 25))
				{
					GameControl.fade = -1;
				}
				if (!(cx <= GameControl.px - 15) && !(cx >= GameControl.px + 15))
				{
					tilt = 0f;
					sc.rebirthfx(GameControl.respawnx, GameControl.respawny - 2);
					GameControl.invul = 1;
					GameControl.invultime = 1.25f;
					sc.sfx(51, GameControl.respawnx, GameControl.respawny);
					fall = 0;
					smok.Hide(false);
					steer = 1;
					respawn = 0;
				}
			}
			// End of a died countdown: velocity is zeroed. A pending respawn teleports the body
			// and advances to stage 2.
			if (died == 0)
			{
				sink = 0;
				smok.Hide(false);
				if (respawn == 1)
				{
					Vector3 resetPosition = transform.position;
					resetPosition.x = GameControl.respawnx;
					transform.position = resetPosition;
					resetPosition = transform.position;
					resetPosition.y = GameControl.respawny;
					transform.position = resetPosition;
					respawn = 2;
				}
				Vector3 resetVelocity = rigidbody.velocity;
				resetVelocity.x = 0f;
				rigidbody.velocity = resetVelocity;
				resetVelocity = rigidbody.velocity;
				resetVelocity.y = 0f;
				rigidbody.velocity = resetVelocity;
				jump = 1;
				smok.PlayAnim(2);
				ani = 0;
				died = -1;
			}
		}
		// While animation 2 plays and the body rises faster than 5, fsin swings ±0.5; otherwise it
		// fades out.
		if (ani == 2)
		{
			if (!(rigidbody.velocity.y <= 5f))
			{
				foff += Time.deltaTime * 2f;
				fsin = Mathf.Sin(foff) * 0.5f;
			}
			else
			{
				fsin *= 0.8f;
			}
		}
		if (fires > 0)
		{
			// The flame follows smok on the facing side, mirrored by GameControl.firesize. It is
			// put away when its animation ends.
			if (fires == 1)
			{
				if (dir == 1)
				{
					fxfire.transform.position = smok.transform.position + new Vector3(1.4f, 2f + fsin * 2f, 0.2f);
					Vector3 fireScale = fxfire.transform.localScale;
					fireScale.x = GameControl.firesize;
					fxfire.transform.localScale = fireScale;
				}
				else
				{
					fxfire.transform.position = smok.transform.position + new Vector3(-1.4f, 2f + fsin * 2f, 0.2f);
					Vector3 fireScale = fxfire.transform.localScale;
					fireScale.x = -GameControl.firesize;
					fxfire.transform.localScale = fireScale;
				}
				if (!fxfire.IsAnimating())
				{
					fires = 0;
					fxfire.transform.position = transform.position + new Vector3(GameControl.off - 5, 0f, 0f);
				}
			}
			else
			{
				fxfire.transform.position = transform.position + new Vector3(GameControl.off - 5, 0f, 0f);
			}
			// The rainbow grows 4 units per second of scaled time from 1 and fades as cos(1.5 *
			// size - 1.5), which is about 0.07 at size 2. It ends past 2.5.
			if (fires == 2)
			{
				rainsize += Time.deltaTime * 4f;
				rainalpha = Mathf.Cos(rainsize * 1.5f - 1.5f);
				if (dir == 1)
				{
					rainbow.transform.position = smok.transform.position + new Vector3(2f - rainsize, 2f + fsin * 2f, -1.2f);
					rainbow.transform.localScale = new Vector3(rainsize, rainsize, 1f);
					rainbow.SetColor(new Color(1f, 1f, 1f, rainalpha));
					detectonce *= -1;
					if (detectonce == 1)
					{
						// The rainbow collider sits 10 ahead of smok on alternate frames and is
						// put away in between.
						rainbowC.transform.position = smok.transform.position + new Vector3(10f, 2f + fsin * 2f, 0f);
					}
					else
					{
						Vector3 colliderPosition = rainbowC.transform.position;
						colliderPosition.x = GameControl.off - 5;
						rainbowC.transform.position = colliderPosition;
					}
				}
				else
				{
					rainbow.transform.position = smok.transform.position + new Vector3(-2f + rainsize, 2f + fsin * 2f, -1.2f);
					rainbow.transform.localScale = new Vector3(0f - rainsize, rainsize, 1f);
					rainbow.SetColor(new Color(1f, 1f, 1f, rainalpha));
					detectonce *= -1;
					if (detectonce == 1)
					{
						rainbowC.transform.position = smok.transform.position + new Vector3(-10f, 2f + fsin * 2f, 0f);
					}
					else
					{
						Vector3 colliderPosition = rainbowC.transform.position;
						colliderPosition.x = GameControl.off - 5;
						rainbowC.transform.position = colliderPosition;
					}
				}
				if (!(rainsize <= 2.5f))
				{
					fires = 0;
				}
			}
			else
			{
				rainbow.transform.position = transform.position + new Vector3(GameControl.off - 5, 0f, 0f);
				Vector3 colliderPosition = rainbowC.transform.position;
				colliderPosition.x = GameControl.off - 5;
				rainbowC.transform.position = colliderPosition;
			}
		}
		// Zoom decays ×0.95 per frame toward 0, driving both the camera size and GameControl.zoom.
		if (!(zoom == 0f) && GameControl.dead == 0)
		{
			zoom *= 0.95f;
			if (!(zoom <= -0.02f) && !(zoom >= 0.02f))
			{
				zoom = 0f;
			}
			Camera.main.orthographicSize = 12f + zoom;
			GameControl.zoom = 12f + zoom;
		}
		if (GameControl.dead == 0)
		{
			// HUD sits at the bottom edge of the view, 12 + zoom below the camera, lowered by
			// comein. It is rescaled by 1 + zoom / 12 so it matches the view; zoom -8 gives a
			// scale of one third.
			Vector3 hudPosition = HUD.transform.position;
			hudPosition.y = Camera.main.transform.position.y - 12f - zoom - comein;
			HUD.transform.position = hudPosition;
			if (!(oldzoom == zoom))
			{
				Vector3 hudScale = HUD.transform.localScale;
				hudScale.x = 1f + zoom / 12f;
				HUD.transform.localScale = hudScale;
				hudScale = HUD.transform.localScale;
				hudScale.y = 1f + zoom / 12f;
				HUD.transform.localScale = hudScale;
				oldzoom = zoom;
			}
			comein *= 0.92f;
		}
		if (oldlifes != GameControl.lifes)
		{
			gs.Updatelifes();
		}
		// The first frame with no lives starts game over: plays sounds and music, freezes
		// steering, starts the angel animation and sets angelwait 2.5 seconds ahead.
		if (GameControl.lifes <= 0 && GameControl.dead == 0)
		{
			sc.sfx(60, transform.position.x, transform.position.y);
			sc.sfx(63, transform.position.x, transform.position.y);
			sc.musicgameover();
			GameControl.dead = 1;
			if (!(GameControl.bubble <= 0))
			{
				bubbleplatz();
			}
			GameControl.selectmagic = -1;
			GameControl.fade = -1;
			freezex = transform.position.x;
			freezey = transform.position.y;
			Vector3 deathPosition = transform.position;
			deathPosition.y = transform.position.y + 0.5f;
			transform.position = deathPosition;
			steer = 0;
			respawn = 0;
			died = 0;
			smok.SetColor(GameControl.levelcol);
			smok.PlayAnim("angel");
			ani = 7;
			GameControl.nextstep = "gameover";
			angelwait = Time.realtimeSinceStartup + 2.5f;
			deadfx = 5;
		}
		// Dead-state loop: gravity is off and velocity zeroed, the angel sprite rises and sways,
		// and the HUD sinks. After angelwait the screen fades and the menu is requested.
		if (GameControl.dead == 1)
		{
			if (quitgame == 0 && GameControl.nextlevel != 1)
			{
				deadfx--;
				if (deadfx == 0)
				{
					sc.ballfx(transform.position.x + 2f, transform.position.y);
					sc.ballfx(transform.position.x - 2f, transform.position.y);
					sc.ballfx(transform.position.x, transform.position.y - 1.5f);
					sc.rebirthfx(transform.position.x, transform.position.y);
				}
				// The angel animation restarts whenever it finishes, with a flap sound each time.
				if (!smok.IsAnimating() || ani != 7)
				{
					if (!(flapoff <= 0f))
					{
						flapoff -= 0.1f;
					}
					audio.PlayOneShot(audios[0]);
					smok.PlayAnim("angel");
					ani = 7;
				}
				Vector3 ghostPosition = transform.position;
				ghostPosition.z = -5f;
				transform.position = ghostPosition;
				rigidbody.useGravity = false;
				Vector3 stillVelocity = rigidbody.velocity;
				stillVelocity.x = 0f;
				rigidbody.velocity = stillVelocity;
				stillVelocity = rigidbody.velocity;
				stillVelocity.y = 0f;
				rigidbody.velocity = stillVelocity;
				stillVelocity = rigidbody.velocity;
				stillVelocity.z = 0f;
				rigidbody.velocity = stillVelocity;
				if (!(zoom <= -2f))
				{
					zoom -= 0.2f * Time.deltaTime;
				}
				Camera.main.orthographicSize = 12f + zoom;
				GameControl.zoom = 12f + zoom;
				angel *= 1.005f;
				angelsin += 0.5f * Time.deltaTime;
				Vector3 angelPosition = smok.transform.position;
				angelPosition.y = smok.transform.position.y + angel * Time.deltaTime;
				smok.transform.position = angelPosition;
				angelPosition = smok.transform.position;
				angelPosition.x = transform.position.x + Mathf.Sin(angelsin) * 4f;
				smok.transform.position = angelPosition;
				smok.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.Sin(angelsin) * 10f));
				GameControl.px = -300;
				GameControl.py = -300;
				if (!(Time.realtimeSinceStartup <= angelwait))
				{
					GameControl.fade = 1;
					if (GameControl.nextstep == "gameover")
					{
						GameControl.menu = "Menu";
					}
				}
				Vector3 hudPosition = HUD.transform.position;
				hudPosition.y = HUD.transform.position.y - 1f * Time.deltaTime;
				HUD.transform.position = hudPosition;
			}
			// Quitting from pause skips the angel sequence and only waits the 0.1-second angelwait
			// before fading.
			if (quitgame == 1)
			{
				sc.musicfade();
				if (!(Time.realtimeSinceStartup <= angelwait))
				{
					GameControl.fade = 1;
					if (GameControl.nextstep == "gameover")
					{
						GameControl.menu = "Menu";
					}
				}
			}
		}
		// Level end freezes the body and eases zoom to 0. The sounds play 0.25 seconds in, and
		// after 3.5 real seconds nextstep becomes "nextlevel".
		if (GameControl.nextlevel == 1)
		{
			if (waitformusic == 0f)
			{
				waitformusic = Time.realtimeSinceStartup + 3.5f;
			}
			freezex = transform.position.x;
			freezey = transform.position.y;
			Vector3 levelPosition = transform.position;
			levelPosition.z = -5f;
			transform.position = levelPosition;
			rigidbody.useGravity = false;
			Vector3 levelVelocity = rigidbody.velocity;
			levelVelocity.x = 0f;
			rigidbody.velocity = levelVelocity;
			levelVelocity = rigidbody.velocity;
			levelVelocity.y = 0f;
			rigidbody.velocity = levelVelocity;
			levelVelocity = rigidbody.velocity;
			levelVelocity.z = 0f;
			rigidbody.velocity = levelVelocity;
			zoom *= 0.9f;
			Camera.main.orthographicSize = 12f + zoom;
			GameControl.zoom = 12f + zoom;
			if (!(Time.realtimeSinceStartup <= waitformusic))
			{
				waitformusic = 0f;
				GameControl.nextstep = "nextlevel";
			}
			if (coinsound == 1 && !(Time.realtimeSinceStartup <= waitformusic - 3.25f))
			{
				coinsound = 0;
				audio.PlayOneShot(audios[13]);
				sc.sfx(89, Camera.main.transform.position.x, Camera.main.transform.position.y);
			}
		}
		// While frozen, the body is pinned to the captured position every frame, overriding
		// physics and the code above.
		if (GameControl.freeze == 1)
		{
			Vector3 freezePosition = transform.position;
			freezePosition.x = freezex;
			transform.position = freezePosition;
			freezePosition = transform.position;
			freezePosition.y = freezey;
			transform.position = freezePosition;
		}
		// Countdowns with no floor. Only their sign is tested.
		bubblesave--;
		jumpani--;
		// Publishes the body's integer position and vertical speed for other code. LateUpdate
		// clears sy and rv again, so they hold the speed only between the two calls.
		GameControl.px = (int)transform.position.x;
		GameControl.py = (int)transform.position.y;
		GameControl.rv = rigidbody.velocity.y;
		GameControl.sy = rigidbody.velocity.y;
		GameControl.tilt = tilt;
	}

	/// <summary>
	/// Runs after every Update, so platform pinning and pushes reported through GameControl during
	/// Update take effect before rendering.
	/// </summary>
	public virtual void LateUpdate()
	{
		// During a fresh jump, hover, fixy and pushx are cleared and any downward speed is
		// removed, so a platform cannot drag the body back.
		if (GameControl.isjumping > 0)
		{
			GameControl.pushx = 0;
			GameControl.hover = 0;
			GameControl.fixy = 0;
			rigidbody.useGravity = true;
			if (!(rigidbody.velocity.y >= 0f))
			{
				Vector3 jumpVelocity = rigidbody.velocity;
				jumpVelocity.y = 0f;
				rigidbody.velocity = jumpVelocity;
			}
		}
		// A platform surface at GameControl.fixy holds the body 1.5 above it with gravity off. The
		// sprite eases halfway toward 0.5 below it, and the body is marked grounded and ready to
		// jump.
		if (GameControl.fixy != 0 && GameControl.isjumping <= 0 && respawn == 0)
		{
			Vector3 smokPosition = smok.transform.position;
			smokPosition.y = smok.transform.position.y - (smok.transform.position.y - (GameControl.fixy - 0.5f)) / 2;
			smok.transform.position = smokPosition;
			rigidbody.MovePosition(new Vector3(rigidbody.transform.position.x, GameControl.fixy + 1.5f, 0.5f));
			rigidbody.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			rigidbody.useGravity = false;
			posy = transform.position.y - 2f;
			GameControl.isground = 1;
			onground = 1;
			jump = 0;
			wasontop = 1;
		}
		else if (wasontop > 0)
		{
			wasontop--;
			if (wasontop == 0)
			{
				GameControl.fixy = 0;
				rigidbody.useGravity = true;
				if (!(rigidbody.velocity.y >= 0f) && GameControl.isjumping <= 0)
				{
					Vector3 dropVelocity = rigidbody.velocity;
					dropVelocity.y = 0.25f;
					rigidbody.velocity = dropVelocity;
				}
				posy = transform.position.y - 2f;
			}
		}
		if (GameControl.dead == 0)
		{
			// hover is a countdown of frames. When it reaches 0, fixy is dropped and gravity
			// restored.
			if (GameControl.hover > 0)
			{
				GameControl.hover--;
			}
			if (GameControl.hover == 0)
			{
				GameControl.fixy = 0;
				rigidbody.useGravity = true;
			}
			// A pushx value moves both body and sprite to that x for this frame only, then is
			// cleared.
			if (GameControl.pushx != 0)
			{
				Vector3 pushPosition = transform.position;
				pushPosition.x = GameControl.pushx;
				transform.position = pushPosition;
				Vector3 smokPushPosition = smok.transform.position;
				smokPushPosition.x = GameControl.pushx;
				smok.transform.position = smokPushPosition;
				rigidbody.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				GameControl.pushx = 0;
			}
		}
		GameControl.px = (int)transform.position.x;
		GameControl.py = (int)transform.position.y;
		GameControl.sy = 0;
		GameControl.rv = 0;
	}

	/// <summary>
	/// Pops an active bubble. Callers invoke it freely; the bubblesave guard ignores calls in the
	/// first 20 frames after the bubble was made, and nothing happens without a bubble.
	/// </summary>
	public virtual void bubbleplatz()
	{
		if (!(GameControl.bubble <= 0) && bubblesave < 0)
		{
			sc.sfx(54, transform.position.x, transform.position.y);
			GameControl.bubble = 0;
			bubble.PlayAnim(0);
			// Starts the shrink-and-fade in Update, and restores smok's scale to ±1 after the
			// bubble wobble.
			bubplop = 1f;
			smok.PlayAnim(3);
			if (dir == 1)
			{
				Vector3 faceScale = smok.transform.localScale;
				faceScale.x = 1f;
				smok.transform.localScale = faceScale;
				faceScale = smok.transform.localScale;
				faceScale.y = 1f;
				smok.transform.localScale = faceScale;
			}
			else
			{
				Vector3 faceScale = smok.transform.localScale;
				faceScale.x = -1f;
				smok.transform.localScale = faceScale;
				faceScale = smok.transform.localScale;
				faceScale.y = 1f;
				smok.transform.localScale = faceScale;
			}
			ani = 3;
		}
	}

	/// <summary>
	/// Places ice block number co (a boxed int) as a segment from (p1, p2) toward (p3, p4). The
	/// endpoints are first ordered so p1 is the left one.
	/// </summary>
	public virtual void drawbox(object co)
	{
		if (!(p1 <= p3))
		{
			pp = p1;
			qq = p2;
			p1 = p3;
			p2 = p4;
			p3 = pp;
			p4 = qq;
		}
		// When both x values lie within 0.02 of each other, they are pushed 0.02 apart.
		if (!(p1 <= p3 - 0.02f) && !(p1 >= p3 + 0.02f))
		{
			p1 += 0.02f;
			p3 -= 0.02f;
		}
		float distance = Vector3.Distance(new Vector3(p1, p2, 0f), new Vector3(p3, p4, 0f));
		// The block sits at the start point and faces the end via LookAt. Its local z scale is set
		// to the segment length plus 0.1.
		ice[RuntimeServices.UnboxInt32(co)].transform.position = new Vector3(p1, p2, 0f);
		ice[RuntimeServices.UnboxInt32(co)].transform.LookAt(new Vector3(p3, p4, 0f));
		ice[RuntimeServices.UnboxInt32(co)].transform.localScale = new Vector3(1f, 0.5f, distance + 0.1f);
	}

	/// <summary>
	/// Called every frame while icedraw is 1. It tracks one touch as an ice stroke and turns its
	/// path into up to 20 blocks.
	/// </summary>
	public virtual void drawiphone()
	{
		if (GameControl.dead == 0)
		{
			// Zoom creeps out 0.05 per frame while drawing. With the ×0.95 easing in Update, it
			// settles near +0.95, a size of about 12.95.
			zoom += 0.05f;
		}
		// Any frame without touches re-arms finger, which detectball left at 20.
		if (UnityEngine.Input.touchCount == 0)
		{
			finger = -1;
		}
		if (once == 0)
		{
			icetrail.transform.position = new Vector3(GameControl.px, GameControl.py, -3f);
		}
		// i tracks the touch's index in the array, so input and finger hold array positions rather
		// than fingerIds.
		i = 0;
		int touchIndex = 0;
		UnityEngine.Touch[] touches = UnityEngine.Input.touches;
		int length = touches.Length;
		while (touchIndex < length)
		{
			// Only the first touch of the spell begins a stroke. It records the start point and
			// marks drawing active.
			if (touches[touchIndex].phase == TouchPhase.Began && once == 0 && GameControl.draw == 0 && finger == -1)
			{
				once = 1;
				sc.sfx(58, GameControl.px, GameControl.py);
				Vector3 startPoint = Camera.main.ScreenToWorldPoint(new Vector3(touches[touchIndex].position.x, touches[touchIndex].position.y, Camera.main.nearClipPlane));
				p1 = startPoint.x;
				p2 = startPoint.y;
				icetx -= (icetx - p1) / 2;
				icety -= (icety - p2) / 2;
				icetrail.transform.position = new Vector3(icetx, icety, -5f);
				GameControl.draw = 1;
				GameControl.drawon = 1;
				boxes = 0;
				input = i;
			}
			// When the stroke's touch has moved more than 1 unit from the last point, a block is
			// placed over that stretch and the point advances. The stroke ends after the 20th
			// block.
			if (input == i && touches[touchIndex].phase == TouchPhase.Moved && GameControl.draw == 1)
			{
				Vector3 movePoint = Camera.main.ScreenToWorldPoint(new Vector3(touches[touchIndex].position.x, touches[touchIndex].position.y, Camera.main.nearClipPlane));
				qx = movePoint.x;
				qy = movePoint.y;
				icetx -= (icetx - qx) / 2;
				icety -= (icety - qy) / 2;
				icetrail.transform.position = new Vector3(icetx, icety, -5f);
				if (!(Vector3.Distance(new Vector3(p1, p2, 0f), new Vector3(qx, qy, 0f)) <= 1f))
				{
					p3 = movePoint.x;
					p4 = movePoint.y;
					drawbox(boxes);
					boxes++;
					Debug.Log(co);
					p1 = movePoint.x;
					p2 = movePoint.y;
					if (boxes > 19)
					{
						GameControl.drawon = 0;
						GameControl.draw = 0;
						finger = -1;
						icedraw = 0;
					}
				}
			}
			// Releasing the stroke's touch places a final block from the last point to the release
			// point if the pool is not used up, then leaves ice mode.
			if (touches[touchIndex].phase == TouchPhase.Ended || touches[touchIndex].phase == TouchPhase.Canceled)
			{
				if (finger == i)
				{
					finger = -1;
					icedraw = 0;
				}
				if (i == input && GameControl.draw == 1)
				{
					Vector3 endPoint = Camera.main.ScreenToWorldPoint(new Vector3(touches[touchIndex].position.x, touches[touchIndex].position.y, Camera.main.nearClipPlane));
					p3 = endPoint.x;
					p4 = endPoint.y;
					icetrail.transform.position = new Vector3(p3, p4, -5f);
					if (boxes < 20)
					{
						drawbox(boxes);
					}
					GameControl.drawon = 0;
					GameControl.draw = 0;
					once = 2;
					icedraw = 0;
				}
			}
			// Once drawing has stopped, the recorded stroke index is cleared.
			if (i == input && GameControl.draw != 1)
			{
				input = -1;
			}
			i++;
			touchIndex++;
		}
	}

	/// <summary>
	/// Jumps only if the last ground check left jump at 0, the jump touch has been released since
	/// the previous jump, and the body is grounded, within its grace frames, or pinned on a
	/// platform.
	/// </summary>
	public virtual void dojump()
	{
		if (jump != 0 || rejump != -1 || (GameControl.isground != 1 && onground <= 0 && wasontop <= 0))
		{
			return;
		}
		jumploaded = 0;
		flyd = 0.9f;
		if (GameControl.messagedone[1] == 0 && GameControl.overlay != 2 && GameControl.showmessage == 0)
		{
			GameControl.message = 1;
			GameControl.showmessage = 1;
		}
		// camslow and cup slow and offset the camera through the jump. isjumping 10 keeps the
		// ground ray and platforms from catching the body for the next few frames.
		camslow = 5;
		rejump = 0;
		jump = 1;
		GameControl.isjumping = 10;
		foff = 0.1f;
		fsin = 0f;
		GameControl.plat = 0;
		cup = 0.2f;
		rigidbody.useGravity = true;
		// Sets upward speed to 12.5 and lifts the body 0.5, so the ground ray no longer touches.
		Vector3 jumpVelocity = rigidbody.velocity;
		jumpVelocity.y = 12.5f;
		rigidbody.velocity = jumpVelocity;
		Vector3 jumpPosition = rigidbody.transform.position;
		jumpPosition.y = rigidbody.transform.position.y + 0.5f;
		rigidbody.transform.position = jumpPosition;
		// With a 1 in 5 chance a random voice from audios[2..5] plays; otherwise audios[7].
		r = UnityEngine.Random.Range(1, 6);
		if (r == 1)
		{
			r = UnityEngine.Random.Range(2, 6);
			audio.PlayOneShot(audios[r]);
		}
		else
		{
			audio.PlayOneShot(audios[7]);
		}
		jumpani = 5;
		ani = 2;
		smok.PlayAnim(2);
	}

	/// <summary>
	/// Fires the current weapon once per press, and never while in a bubble. Weapon 0 plays the
	/// flame, 1 launches a fireball, and 2 starts the rainbow.
	/// </summary>
	public virtual void dofire()
	{
		if (firedown == 0 && !(GameControl.bubble > 0))
		{
			if (GameControl.weapon == 0 && fires == 0)
			{
				fxfire.PlayAnim(0);
				audio.PlayOneShot(audios[9]);
				fires = 1;
			}
			// Each fireball spends one unless unlocked. When they run out, the weapon switches to
			// the rainbow if any remain, otherwise to the flame.
			if (GameControl.weapon == 1 && fires == 0 && GameControl.fireball > 0)
			{
				audio.PlayOneShot(audios[10]);
				if (GameControl.unlocked != 1)
				{
					GameControl.fireball--;
				}
				if (dir == 1)
				{
					sc.firer(transform.position.x + 2f, transform.position.y + 0.4f + fsin);
				}
				else
				{
					sc.firel(transform.position.x - 2f, transform.position.y + 0.4f + fsin);
				}
				GameControl.bullets = GameControl.fireball;
				gs.Updateweaponcount();
				if (GameControl.fireball <= 0)
				{
					if (GameControl.rainbow > 0)
					{
						GameControl.weapon = 2;
					}
					else
					{
						GameControl.weapon = 0;
					}
					gs.Updateweapon();
				}
			}
			else if (GameControl.weapon == 2)
			{
				if (GameControl.rainbow > 0)
				{
					GameControl.rainbow--;
					sc.sfx(52, transform.position.x, transform.position.y);
					rainsize = 1f;
					rainalpha = 1f;
					detectonce = 1;
					fires = 2;
				}
				GameControl.bullets = GameControl.rainbow;
				gs.Updateweaponcount();
				if (GameControl.rainbow <= 0)
				{
					if (GameControl.fireball > 0)
					{
						GameControl.weapon = 1;
					}
					else
					{
						GameControl.weapon = 0;
					}
					gs.Updateweapon();
				}
			}
		}
		firedown = 1;
	}

	/// <summary>
	/// Handles pause-screen taps using hit from the touch raycast in Update. It does nothing while
	/// the magic menu is open.
	/// </summary>
	public virtual void detectpause()
	{
		if (GameControl.selectmagic == 1)
		{
			return;
		}
		if (hit.collider.gameObject.name == "PausePress" && GameControl.dead != 1)
		{
			GameControl.pauseused = 1;
			if (GameControl.paused != 1)
			{
				sc.sfx(62, transform.position.x, transform.position.y);
				GameControl.paused = 1;
				steer = 0;
				sc.sfx(57, transform.position.x, transform.position.y);
			}
		}
		// The buttons below respond only while paused.
		if (GameControl.paused != 1)
		{
			return;
		}
		// Quit runs the same setup as game over but with nextstep "gameoverfrompause" and only a
		// 0.1-second wait. quitgame makes the dead branch skip the angel sequence.
		if (hit.collider.gameObject.name == "PauseQuitBut")
		{
			sc.sfx(62, transform.position.x, transform.position.y);
			GameControl.paused = -1;
			quitgame = 1;
			GameControl.dead = 1;
			if (!(GameControl.bubble <= 0))
			{
				bubbleplatz();
			}
			GameControl.selectmagic = -1;
			GameControl.fade = -1;
			freezex = transform.position.x;
			freezey = transform.position.y;
			Vector3 quitPosition = transform.position;
			quitPosition.y = transform.position.y + 0.5f;
			transform.position = quitPosition;
			steer = 0;
			respawn = 0;
			died = 0;
			GameControl.nextstep = "gameoverfrompause";
			angelwait = Time.realtimeSinceStartup + 0.1f;
		}
		if (hit.collider.gameObject.name == "ContBut")
		{
			sc.sfx(62, transform.position.x, transform.position.y);
			GameControl.paused = -1;
		}
		// Tutorial is stored as ±1, so multiplying by -1 toggles it. The save runs at once.
		if (hit.collider.gameObject.name == "TutorialonoffButton")
		{
			GameControl.tutorial *= -1;
			SystemManager.savedata();
			if (GameControl.tutorial == 1)
			{
				sc.sfx(62, transform.position.x, transform.position.y);
			}
			else
			{
				sc.sfx(57, transform.position.x, transform.position.y);
			}
		}
		// Choosing the current volume level plays sound 59 instead. A new level is stored and
		// applied through musicvol.
		if (hit.collider.gameObject.name == "MusicVol1")
		{
			if (GameControl.loudness == 1)
			{
				sc.sfx(59, transform.position.x, transform.position.y);
			}
			else
			{
				GameControl.loudness = 1;
				sc.musicvol();
				sc.sfx(62, transform.position.x, transform.position.y);
			}
		}
		if (hit.collider.gameObject.name == "MusicVol2")
		{
			if (GameControl.loudness == 2)
			{
				sc.sfx(59, transform.position.x, transform.position.y);
			}
			else
			{
				GameControl.loudness = 2;
				sc.musicvol();
				sc.sfx(62, transform.position.x, transform.position.y);
			}
		}
		if (hit.collider.gameObject.name == "MusicVol3")
		{
			if (GameControl.loudness == 3)
			{
				sc.sfx(59, transform.position.x, transform.position.y);
			}
			else
			{
				GameControl.loudness = 3;
				sc.musicvol();
				sc.sfx(62, transform.position.x, transform.position.y);
			}
		}
		if (hit.collider.gameObject.name == "MusicVol4")
		{
			if (GameControl.loudness == 4)
			{
				sc.sfx(59, transform.position.x, transform.position.y);
			}
			else
			{
				GameControl.loudness = 4;
				sc.musicvol();
				sc.sfx(62, transform.position.x, transform.position.y);
			}
		}
	}

	/// <summary>
	/// Handles magic-menu taps using hit from the touch raycast. Opening the menu sets selectmagic
	/// 1, which makes Update slow time to a stop.
	/// </summary>
	public virtual void detectball()
	{
		if (GameControl.paused == 1)
		{
			return;
		}
		if (hit.collider.gameObject.name == "GuiMagicball")
		{
			GameControl.selectmagic = 1;
			if (GameControl.magictip == 2)
			{
				GameControl.magictip = 3;
			}
			if (GameControl.dead == 0)
			{
				sc.sfx(57, transform.position.x, transform.position.y);
			}
			steer = 0;
			GameControl.pickup = 1;
		}
		if (hit.collider.gameObject.name == "CloseMagic")
		{
			GameControl.selectmagic = -1;
			if (GameControl.dead == 0)
			{
				sc.sfx(62, transform.position.x, transform.position.y);
				steer = 1;
			}
		}
		// Spell icons respond only while the menu is open. A successful choice closes it by
		// setting selectmagic to -1.
		if (GameControl.selectmagic != 1)
		{
			return;
		}
		if (hit.collider.gameObject.name == "Icon1")
		{
			sc.sfx(57, transform.position.x, transform.position.y);
			GameControl.bullets = 0;
			GameControl.weapon = 0;
			gs.Updateweapon();
			GameControl.selectmagic = -1;
		}
		// Each spell icon needs a positive count in GameControl.magic, and fireball and rainbow
		// also need ammo.
		if (GameControl.fireball > 0 && GameControl.magic[1] > 0 && hit.collider.gameObject.name == "Icon2")
		{
			sc.sfx(57, transform.position.x, transform.position.y);
			GameControl.weapon = 1;
			GameControl.bullets = GameControl.fireball;
			gs.Updateweapon();
			GameControl.selectmagic = -1;
		}
		if (GameControl.rainbow > 0 && GameControl.magic[2] > 0 && hit.collider.gameObject.name == "Icon3")
		{
			sc.sfx(57, transform.position.x, transform.position.y);
			GameControl.weapon = 2;
			GameControl.bullets = GameControl.rainbow;
			gs.Updateweapon();
			GameControl.selectmagic = -1;
		}
		// The bubble spell gives 10 seconds of scaled game time and a ceiling bubbleheight above
		// the player. It lifts the body 1.5 with upward speed 2 and protects the bubble for 20
		// frames. If a bubble is already active, only sound 59 plays.
		if (GameControl.magic[3] > 0 && hit.collider.gameObject.name == "Icon4")
		{
			if (!(GameControl.bubble > 0))
			{
				sc.sfx(53, transform.position.x, transform.position.y);
				GameControl.bubble += 10f;
				GameControl.bubbleheight = transform.position.y + bubbleheight;
				GameControl.magic[3] = GameControl.magic[3] - 1;
				bubblesave = 20;
				Vector3 bubblePosition = transform.position;
				bubblePosition.y = transform.position.y + 1.5f;
				transform.position = bubblePosition;
				Vector3 bubbleVelocity = rigidbody.velocity;
				bubbleVelocity.y = 2f;
				rigidbody.velocity = bubbleVelocity;
				GameControl.selectmagic = -1;
			}
			else
			{
				sc.sfx(59, GameControl.px, GameControl.py);
			}
		}
		// The ball spell sets GameControl.ball to 5. If a ball is already active, only sound 59
		// plays.
		if (GameControl.magic[4] > 0 && hit.collider.gameObject.name == "Icon5")
		{
			if (GameControl.ball <= 0)
			{
				sc.sfx(55, transform.position.x, transform.position.y);
				GameControl.ball = 5;
				GameControl.magic[4] = GameControl.magic[4] - 1;
				GameControl.selectmagic = -1;
				sc.ballfx(GameControl.off - 5, 0f);
			}
			else
			{
				sc.sfx(59, GameControl.px, GameControl.py);
			}
		}
		// Everything after this check is the ice spell, reached only by tapping Icon6 with charges
		// left.
		if (GameControl.magic[5] <= 0 || hit.collider.gameObject.name != "Icon6")
		{
			return;
		}
		if (GameControl.messagedone[2] == 0 && GameControl.showmessage == 0)
		{
			GameControl.message = 2;
			GameControl.showmessage = 1;
		}
		// Starts ice mode: resets stroke state, spends a charge and moves all 20 blocks to x = off
		// - 5. finger is left at 20, so drawiphone waits for a frame with no touches before a
		// stroke can begin.
		sc.sfx(55, transform.position.x, transform.position.y);
		once = 0;
		icedraw = 1;
		GameControl.draw = 0;
		GameControl.drawon = 0;
		co = 0;
		boxes = 0;
		GameControl.magic[5] = GameControl.magic[5] - 1;
		GameControl.selectmagic = -1;
		i = 0;
		while (i < 20)
		{
			Vector3 icePosition = ice[i].transform.position;
			icePosition.x = GameControl.off - 5;
			ice[i].transform.position = icePosition;
			i++;
		}
		finger = i;
		icetrail.transform.position = new Vector3(GameControl.px, GameControl.py, -3f);
	}
}
