/*
 * Runs the in-game HUD from PackedSprite objects, driven by static GameControl fields it both
 * reads and writes. Start must run first: it sets GameControl.upscale, creates the pool of bonus
 * crystals and the message sprite for the current language, and hides the overlays. Each frame,
 * Update handles achievement banners, pickups, the crystal-to-bonus count, the freeze overlay for
 * pause or magic selection, tutorial tips and messages, screen fades and scene changes. Numbers
 * are drawn by turning a value into a string and playing one digit animation per character on a
 * fixed array of sprites. Every method reuses the fields i and cn as scratch loop counter and
 * digit string.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GUIsprites: MonoBehaviour
{
	private GameControl gc;
	private SystemManager sm;
	/// <summary>
	/// Counts down once per Update from 400; FPS sampling runs only while it is positive, so it
	/// stops after 400 frames.
	/// </summary>
	private int thefps = 400;
	/// <summary>
	/// Minimum seconds between two FPS recomputations.
	/// </summary>
	public float updateInterval = 0.25f;
	/// <summary>
	/// Realtime of the last FPS sample; starts at 0, so the first sample covers all time since
	/// startup.
	/// </summary>
	private double lastInterval;
	private float frames;
	private float fps;
	private int showfps;
	public PackedSprite zauber;
	public PackedSprite zuruck;
	public PackedSprite fader;
	private float gby;
	/// <summary>
	/// Realtime before which the fader alpha may not step again; each step pushes it 0.01 s ahead.
	/// </summary>
	private float wait;
	public PackedSprite[] crys;
	public PackedSprite[] life;
	public PackedSprite[] scores;
	public PackedSprite weaponicon1;
	public PackedSprite weaponicon2;
	public PackedSprite[] fpsn;
	public PackedSprite guiplatte;
	public PackedSprite guimagicball;
	/// <summary>
	/// 1 while the magic panel is shown or still sliding away; cleared once the panel is more than
	/// 23 units above this object.
	/// </summary>
	public int guiplatteactive;
	public PackedSprite icon1;
	public PackedSprite icon2;
	public PackedSprite icon3;
	public PackedSprite icon4;
	public PackedSprite icon5;
	public PackedSprite icon6;
	public PackedSprite firepow;
	/// <summary>
	/// Left x of a centred digit row, found as an offset minus half a unit per digit.
	/// </summary>
	public float mp;
	/// <summary>
	/// Fifteen digit sprites in five groups of three, used by Updatemagic in this order: fireball,
	/// rainbow, magic[3], magic[4], magic[5].
	/// </summary>
	public PackedSprite[] numsmagic;
	public UnityEngine.GameObject achievements;
	public PackedSprite achieves;
	/// <summary>
	/// Extra message scale beyond 1. Fade-in shrinks it by 0.99 per frame, and fade-out grows it by
	/// 1.02 per frame until it reaches 1.5.
	/// </summary>
	private float scalit = 0.5f;
	/// <summary>
	/// 0 while the message grows in and is held, 1 while it fades out.
	/// </summary>
	private int fademode;
	private float displaytime;
	/// <summary>
	/// Vertical offset that LateUpdate adds to the message position.
	/// </summary>
	private float pup;
	private float malpha;
	public PackedSprite messages;
	public PackedSprite[] messagesource;
	/// <summary>
	/// Scratch string that holds the number currently being drawn as digits.
	/// </summary>
	private string cn = string.Empty;
	public PackedSprite smokhand;
	public PackedSprite magictip;
	public PackedSprite magicarrow;
	private float tipfade;
	private float tiptime;
	private float sinus;
	/// <summary>
	/// Extra scale of the freeze overlay. It starts at 4, shrinks by ×0.9 per frame while frozen
	/// and grows again while unfreezing.
	/// </summary>
	private float zoombacks = 4f;
	private float scaleit;
	public PackedSprite pausebut;
	public PackedSprite pausehead;
	public PackedSprite pausestone;
	public PackedSprite pauseQuit;
	public PackedSprite pauseCont;
	public PackedSprite iced;
	public float icealpha;
	public PackedSprite[] setting;
	public UnityEngine.GameObject pauseobj;
	public PackedSprite[] arcadetips;
	public PackedSprite[] balancetips;
	/// <summary>
	/// Realtime after which the tutorial tips begin to fade; Start sets it 10 s ahead.
	/// </summary>
	private float overtipstime;
	private float overalpha = 1f;
	private float oversin;
	public PackedSprite[] bonusnums;
	public PackedSprite bonustypo;
	/// <summary>
	/// Realtime before which the next crystal may not be counted, which spaces the counts at least
	/// 0.02 s apart.
	/// </summary>
	private float bonustime;
	public PackedSprite bonuscryxl;
	public PackedSprite newbonusxl;
	public UnityEngine.GameObject bonusdisplay;
	/// <summary>
	/// Realtime before which no further pooled crystal may be launched (0.1 s spacing).
	/// </summary>
	private float newbontime;
	/// <summary>
	/// Realtime after which a "nextlevel" change may proceed; each counted crystal pushes it 3.6 s
	/// ahead.
	/// </summary>
	private float waitfordiamonds;
	private float waitwithwin;
	/// <summary>
	/// Shared loop counter; every loop in this class overwrites it.
	/// </summary>
	private int i;
	private float firealpha;
	/// <summary>
	/// Gates pickup, bonus counting and one weapon refresh; nothing in this class changes it from
	/// 1.
	/// </summary>
	private int flip = 1;
	private float palpha = 1f;
	private float achievementtime;
	/// <summary>
	/// Divisor for easing the achievement banner. Each frame the banner moves 1/ain of its
	/// remaining distance, and ain drops from 20 toward 1, so motion starts gentle and ends
	/// snapping into place.
	/// </summary>
	private int ain = 1;
	public PackedSprite bonuscrysxxl;
	/// <summary>
	/// Pool of 20 bonus crystal clones. Start writes slots 0 to 19, so the array needs at least 20
	/// entries.
	/// </summary>
	public PackedSprite[] bonuscrystals;
	private int showachievement;
	/// <summary>
	/// Achievement index, played as the frame of the achieves sprite.
	/// </summary>
	private int currentachievement;
	private SoundControl sc;

	public virtual void  Start ()
	{
		// Looks up the object named "SoundC" at startup; its SoundControl component is kept in sc.
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		// Scales the HUD to screen height, e.g. 640 px gives 2 and 480 px gives 1.5. The clamp
		// below raises anything under 1, such as 240 px giving 0.75, back to 1.
		GameControl.upscale = Screen.height  /  320f;
		Debug.Log("Screen.height: " + Screen.height + ", gc.upscale: " + GameControl.upscale);
		if (!(GameControl.upscale >= 1)) {
			GameControl.upscale = 1;
		}
		// Parks the banner 5.5 above the camera, the same resting height Update eases it back to.
		this.achievements.transform.position = new Vector3(this.achievements.transform.position.x, Camera.main.transform.position.y + 5.5f, this.achievements.transform.position.z);
		this.waitfordiamonds = Time.realtimeSinceStartup + 3.6f;
		for (i = 0; i < 20; i += 1) {
			// Clones are placed at off - 5. That position passes Update's "x not greater than off"
			// free test, so all 20 start available.
			this.bonuscrystals[i] = (PackedSprite)UnityEngine.Object.Instantiate(this.bonuscrysxxl, new Vector3(GameControl.off - 5, 7, 0), Quaternion.Euler(0, 0, 0));
		}
		for (i = 0; i < 5; i += 1) {
			// PlayAnim with the language index selects that language's frame of each tip.
			this.arcadetips[i].PlayAnim(GameControl.language);
			this.balancetips[i].PlayAnim(GameControl.language);
			this.arcadetips[i].Hide(true);
			this.balancetips[i].Hide(true);
			if (GameControl.ipad == 1) {
				this.arcadetips[i].transform.localScale = new Vector3(2, this.arcadetips[i].transform.localScale.y, this.arcadetips[i].transform.localScale.z);
				this.arcadetips[i].transform.localScale = new Vector3(this.arcadetips[i].transform.localScale.x, 2, this.arcadetips[i].transform.localScale.z);
				this.balancetips[i].transform.localScale = new Vector3(2, this.balancetips[i].transform.localScale.y, this.balancetips[i].transform.localScale.z);
				this.balancetips[i].transform.localScale = new Vector3(this.balancetips[i].transform.localScale.x, 2, this.balancetips[i].transform.localScale.z);
			}
			// Applied after the iPad branch, so every tip in the loop ends at upscale on both axes
			// whatever the device.
			this.arcadetips[i].transform.localScale = new Vector3(GameControl.upscale, this.arcadetips[i].transform.localScale.y, this.arcadetips[i].transform.localScale.z);
			this.arcadetips[i].transform.localScale = new Vector3(this.arcadetips[i].transform.localScale.x, GameControl.upscale, this.arcadetips[i].transform.localScale.z);
			this.balancetips[i].transform.localScale = new Vector3(GameControl.upscale, this.balancetips[i].transform.localScale.y, this.balancetips[i].transform.localScale.z);
			this.balancetips[i].transform.localScale = new Vector3(this.balancetips[i].transform.localScale.x, GameControl.upscale, this.balancetips[i].transform.localScale.z);
		}
		// The sixth balance tip lies outside the loop, so balancetips needs six entries; only it
		// keeps the iPad scale of 2.
		this.balancetips[5].Hide(true);
		if (GameControl.ipad == 1) {
			this.balancetips[5].transform.localScale = new Vector3(2, this.balancetips[5].transform.localScale.y, this.balancetips[5].transform.localScale.z);
			this.balancetips[5].transform.localScale = new Vector3(this.balancetips[5].transform.localScale.x, 2, this.balancetips[5].transform.localScale.z);
		}
		// Overlay 1 is moved to 2, the state in which Update shows and fades the tips.
		if (GameControl.overlay == 1) {
			GameControl.overlay = 2;
			for (i = 0; i < 5; i += 1) {
				this.arcadetips[i].Hide(true);
				this.balancetips[i].Hide(true);
			}
			this.balancetips[5].Hide(true);
		}
		// The message sprite is cloned from the source for the current language. A language
		// outside 0 to 3 leaves messages unassigned, and the SetColor call below would then fail.
		if (GameControl.language == 0) {
			this.messages = (PackedSprite)UnityEngine.Object.Instantiate(this.messagesource[0], this.transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0, 0, 0));
		}
		if (GameControl.language == 1) {
			this.messages = (PackedSprite)UnityEngine.Object.Instantiate(this.messagesource[1], this.transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0, 0, 0));
		}
		if (GameControl.language == 2) {
			this.messages = (PackedSprite)UnityEngine.Object.Instantiate(this.messagesource[2], this.transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0, 0, 0));
		}
		if (GameControl.language == 3) {
			this.messages = (PackedSprite)UnityEngine.Object.Instantiate(this.messagesource[3], this.transform.position + new Vector3(GameControl.off, 0.5f, 1.5f), Quaternion.Euler(0, 0, 0));
		}
		// Starts fully transparent so the fade-in in Update begins from 0.
		this.messages.SetColor(new Color(1, 1, 1, 0));
		this.messages.Hide(true);
		for (i = 0; i < 6; i += 1) {
			this.setting[i].Hide(true);
		}
		this.smokhand.Hide(true);
		this.magictip.Hide(true);
		this.magicarrow.Hide(true);
		this.pausehead.Hide(true);
		this.pausestone.Hide(true);
		this.pauseQuit.PlayAnim(GameControl.language);
		this.pauseCont.PlayAnim(GameControl.language);
		this.pauseQuit.transform.localScale = new Vector3(GameControl.upscale, this.pauseQuit.transform.localScale.y, this.pauseQuit.transform.localScale.z);
		this.pauseQuit.transform.localScale = new Vector3(this.pauseQuit.transform.localScale.x, GameControl.upscale, this.pauseQuit.transform.localScale.z);
		this.pauseCont.transform.localScale = new Vector3(GameControl.upscale, this.pauseCont.transform.localScale.y, this.pauseCont.transform.localScale.z);
		this.pauseCont.transform.localScale = new Vector3(this.pauseCont.transform.localScale.x, GameControl.upscale, this.pauseCont.transform.localScale.z);
		this.magictip.transform.localScale = new Vector3(GameControl.upscale, this.magictip.transform.localScale.y, this.magictip.transform.localScale.z);
		this.magictip.transform.localScale = new Vector3(this.magictip.transform.localScale.x, GameControl.upscale, this.magictip.transform.localScale.z);
		// A pause already used earlier keeps the button dimmed to half alpha.
		if (GameControl.pauseused == 1) {
			this.pausebut.SetColor(new Color(1, 1, 1, 0.5f));
			this.palpha = 0.5f;
		}
		this.magictip.PlayAnim(GameControl.language);
		this.zauber.PlayAnim(GameControl.language);
		this.zuruck.PlayAnim(GameControl.language);
		if (GameControl.language == 0) {
			this.zauber.transform.localPosition = new Vector3(this.zauber.transform.localPosition.x, 6.27f, this.zauber.transform.localPosition.z);
			this.zuruck.transform.localPosition = new Vector3(this.zuruck.transform.localPosition.x, -8, this.zuruck.transform.localPosition.z);
		}
		if (GameControl.language == 1) {
			this.zauber.transform.localPosition = new Vector3(this.zauber.transform.localPosition.x, 6, this.zauber.transform.localPosition.z);
			this.zuruck.transform.localPosition = new Vector3(this.zuruck.transform.localPosition.x, -8.5f, this.zuruck.transform.localPosition.z);
		}
		if (GameControl.language == 2) {
			this.zauber.transform.localPosition = new Vector3(this.zauber.transform.localPosition.x, 6, this.zauber.transform.localPosition.z);
			this.zuruck.transform.localPosition = new Vector3(this.zuruck.transform.localPosition.x, -8.5f, this.zuruck.transform.localPosition.z);
		}
		if (GameControl.language == 3) {
			this.zauber.transform.localPosition = new Vector3(this.zauber.transform.localPosition.x, 6, this.zauber.transform.localPosition.z);
			this.zuruck.transform.localPosition = new Vector3(this.zuruck.transform.localPosition.x, -8.5f, this.zuruck.transform.localPosition.z);
		}
		this.iced.Hide(true);
		this.bonusnums[0].Hide(true);
		this.bonusnums[1].Hide(true);
		this.bonusnums[2].Hide(true);
		this.bonusnums[3].Hide(true);
		this.bonustypo.Hide(true);
		// Tutorial tips stay fully visible for the first 10 s.
		this.overtipstime = Time.realtimeSinceStartup + 10;
		// Draws the starting weapon icon and its bullet gauge.
		this.Updateweapon();
	}

	public virtual void  Update ()
	{
		// Handles one pending achievement index per frame, with -1 meaning none. wassaved keeps an
		// index from being processed twice.
		if (GameControl.gamecenter == 1 && GameControl.saveachievement != -1) {
			Debug.Log("gc.saveachievement======" + GameControl.saveachievement);
			if (GameControl.saveachievement == 7) {
				Debug.Log("WHAT THE FUCK IST GOIN ON??????");
			}
			if (GameControl.wassaved[GameControl.saveachievement] != 1) {
				GameControl.wassaved[GameControl.saveachievement] = 1;
				Debug.Log("gc.achievements[gc.saveachievement]:" + GameControl.achievements[GameControl.saveachievement]);
				// The banner is shown only on the first unlock; resetting ain to 20 restarts the
				// easing.
				if (GameControl.achievements[GameControl.saveachievement] != 1) {
					GameControl.achievements[GameControl.saveachievement] = 1;
					this.showachievement = 1;
					this.currentachievement = GameControl.saveachievement;
					this.achievementtime = Time.realtimeSinceStartup + 5;
					this.ain = 20;
				}
				// Reported even when it was already unlocked, so the report is not lost.
				GameControl.reportachievement[GameControl.saveachievement] = 1;
			}
			// Clears the request whether or not it was processed.
			GameControl.saveachievement = -1;
		}
		if (showachievement == 1) {
			// The banner follows the camera in x and closes 1/ain of its gap to 0.5 above the
			// camera in y. With the banner 5 above that point and ain at 20, it moves 0.25 this
			// frame.
			achievements.transform.position = new Vector3(Camera.main.transform.position.x, achievements.transform.position.y, achievements.transform.position.z);
			achievements.transform.position -= new Vector3(0, (achievements.transform.position.y - (Camera.main.transform.position.y + 0.5f)) / ain, 0);
			achieves.PlayAnim(currentachievement);
			// After 5 s, the else branch eases the banner back up to 5.5 above the camera.
			if (!(Time.realtimeSinceStartup <= achievementtime)) {
				showachievement = 0;
				ain = 20;
			}
		} else {
			achievements.transform.position = new Vector3(Camera.main.transform.position.x, achievements.transform.position.y, achievements.transform.position.z);
			achievements.transform.position -= new Vector3(0, (achievements.transform.position.y - (Camera.main.transform.position.y + 5.5f)) / ain, 0);
		}
		if (ain > 1) {
			ain--;
		}
		if (thefps > 0) {
			thefps--;
			frames += 1;
			float now = Time.realtimeSinceStartup;
			// Recomputes fps once updateInterval has passed: 15 frames over 0.25 s gives 60.
			if (!(now <= lastInterval + this.updateInterval)) {
				fps = (float)(frames  /  (now - lastInterval));
				frames = 0;
				lastInterval = now;
			}
		}
		if (this.flip == 1) {
			// Pickup 1 starts the ball animation once and moves to state 2; in state 2 the ball
			// hides when the animation ends.
			if (GameControl.pickup > 0) {
				if (GameControl.pickup == 1) {
					this.guimagicball.Hide(false);
					GameControl.pickup = 2;
					this.guimagicball.PlayAnim(0);
				}
				if (GameControl.pickup == 2 && !this.guimagicball.IsAnimating()) {
					this.guimagicball.Hide(true);
				}
			}
			// While countcrystals is 1, one crystal is converted every 0.02 s into 50 bonus and 50
			// score. The state moves to 2 when no crystals remain.
			if (GameControl.countcrystals == 1) {
				this.bonustypo.Hide(false);
				if (GameControl.crystals > 0 && !(Time.realtimeSinceStartup <= bonustime)) {
					if (!(Time.realtimeSinceStartup <= bonustime)) {
						bonustime = Time.realtimeSinceStartup + 0.02f;
					}
					GameControl.crystals--;
					GameControl.bonus += 50;
					if (GameControl.crystals <= 0) {
						GameControl.countcrystals = 2;
					}
					this.bonusnums[0].Hide(true);
					this.bonusnums[1].Hide(true);
					this.bonusnums[2].Hide(true);
					this.bonusnums[3].Hide(true);
					// Caps the bonus at 9999 so it fits the four bonusnums sprites.
					if (GameControl.bonus > 9999) {
						GameControl.bonus = 9999;
					}
					if (GameControl.bonus > 0) {
						// At most every 0.1 s, launches the first crystal whose x is at or left of
						// off from just above the camera. If none is free, none is launched.
						if (!(Time.realtimeSinceStartup <= newbontime)) {
							newbontime = Time.realtimeSinceStartup + 0.1f;
							i = 0;
							for (; i < 20; i += 1) {
								if (!(bonuscrystals[i].transform.position.x > GameControl.off)) {
									bonuscrystals[i].transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 2, Camera.main.transform.position.z + 1);
									break;
								}
							}
						}
						GameControl.score += 50;
						Updatescore();
						Updatecrystals();
						this.cn = GameControl.bonus.ToString();
						// Centres the digits on the camera. For "350", mp is -1.5, so the digits
						// sit at -1.5, 0 and 1.5 from the camera x.
						this.mp = -cn.Length * 0.5f;
						for (i = 0; i < cn.Length; i += 1) {
							this.bonusnums[i].PlayAnim(cn.Substring(i, 1));
							this.bonusnums[i].Hide(false);
							bonusnums[i].transform.position = new Vector3(i * 1.5f + mp + Camera.main.transform.position.x, bonusnums[i].transform.position.y, bonusnums[i].transform.position.z);
						}
						// Both waits restart after each counted crystal, so a level change or win
						// screen follows 3.6 s after counting stops.
						this.waitfordiamonds = Time.realtimeSinceStartup + 3.6f;
						this.waitwithwin = Time.realtimeSinceStartup + 3.6f;
					}
				}
			}
		}
		// Magic selection and pause share the freeze overlay; the bullet gauge fades out 0.1 per
		// frame.
		if (GameControl.selectmagic == 1 || GameControl.paused == 1) {
			Updateweaponcount();
			if (!(firealpha <= 0)) {
				this.firealpha -= 0.1f;
				this.firepow.SetColor(new Color(1, 1, 1, firealpha));
			}
			if (GameControl.paused == 1) {
				for (i = 0; i < 6; i += 1) {
					this.setting[i].Hide(false);
				}
				// During the tutorial setting[1] stays visible. Otherwise it is hidden together
				// with every tutorial tip.
				if (GameControl.tutorial == 1) {
					this.setting[1].Hide(false);
				} else {
					this.setting[1].Hide(true);
					smokhand.Hide(true);
					magictip.Hide(true);
					magicarrow.Hide(true);
					for (i = 0; i < 5; i += 1) {
						this.arcadetips[i].Hide(true);
						this.balancetips[i].Hide(true);
					}
					this.balancetips[5].Hide(true);
				}
				// The volume knob x is (loudness - 1) × 2.8 - 3.9 from this object, so loudness 1
				// gives -3.9 and loudness 3 gives 1.7.
				setting[0].transform.position = new Vector3((GameControl.loudness - 1) * 2.8f - 3.9f + transform.position.x, setting[0].transform.position.y, setting[0].transform.position.z);
			}
			if (GameControl.paused == 1) {
				if (GameControl.pauseused == 1) {
					pausebut.SetColor(new Color(1, 1, 1, 0.25f));
					palpha = 0.25f;
				}
				// The pause panel closes a fifth of its gap to the camera height each frame.
				pauseobj.transform.position -= new Vector3(0, (pauseobj.transform.position.y - (0 + Camera.main.transform.position.y)) / 5, 0);
				pauseobj.active = true;
				this.pausehead.Hide(false);
				this.pausestone.Hide(false);
			}
			// The freeze overlay fades in 0.1 per frame and is clamped to 1, about 10 frames.
			// Meanwhile zoombacks shrinks, taking the scale from 5.8 toward 2.2 and the rotation
			// from 90° toward 0. Every such frame also marks the pause as used.
			if (!(icealpha >= 1)) {
				icealpha += 0.1f;
				if (!(icealpha <= 1)) {
					icealpha = 1;
				}
				this.iced.Hide(false);
				this.pausebut.SetColor(new Color(1, 1, 1, 0.25f));
				this.pausebut.Hide(true);
				GameControl.pauseused = 1;
				this.zoombacks = zoombacks * 0.9f;
				this.iced.SetColor(new Color(1, 1, 1, icealpha));
				iced.transform.localScale = new Vector3(2.2f + zoombacks, iced.transform.localScale.y, iced.transform.localScale.z);
				iced.transform.localScale = new Vector3(iced.transform.localScale.x, 2.2f + zoombacks, iced.transform.localScale.z);
				iced.transform.position = new Vector3(iced.transform.position.x, 0 + Camera.main.transform.position.y, iced.transform.position.z);
				iced.transform.rotation = Quaternion.Euler(0, 0, zoombacks * 25);
				this.messages.SetColor(new Color(1, 1, 1, icealpha));
				// Frame 0 of the overlay is for magic selection and frame 1 for pause.
				if (GameControl.selectmagic == 1) {
					iced.PlayAnim(0);
				} else {
					iced.PlayAnim(1);
				}
			}
		} else {
			if (GameControl.paused != 1) {
				// Outside pause, the pause panel eases to 24 units below the camera.
				pauseobj.transform.position -= new Vector3(0, (pauseobj.transform.position.y - (-24 + Camera.main.transform.position.y)) / 5, 0);
			}
			if (this.flip == 1) {
				Updateweaponcount();
			}
			// Unfreezing reverses the overlay: alpha drops 0.1 per frame, and zoombacks grows by
			// +0.1 then ×1.1 (1.4 becomes 1.65) while rotating the other way.
			if (!(icealpha <= 0)) {
				pausebut.Hide(false);
				this.icealpha -= 0.1f;
				this.zoombacks = zoombacks + 0.1f;
				this.zoombacks = zoombacks * 1.1f;
				this.iced.SetColor(new Color(1, 1, 1, icealpha));
				iced.transform.localScale = new Vector3(2.2f + zoombacks, iced.transform.localScale.y, iced.transform.localScale.z);
				iced.transform.localScale = new Vector3(iced.transform.localScale.x, 2.2f + zoombacks, iced.transform.localScale.z);
				iced.transform.rotation = Quaternion.Euler(0, 0, zoombacks * -15);
				iced.transform.position = new Vector3(iced.transform.position.x, 0 + Camera.main.transform.position.y, iced.transform.position.z);
				this.messages.SetColor(new Color(1, 1, 1, icealpha));
				// Once the overlay is transparent it is hidden, moved to y -200, and the pause
				// panel and settings are switched off.
				if (!(icealpha > 0)) {
					this.icealpha = 0;
					this.iced.Hide(true);
					iced.transform.position = new Vector3(iced.transform.position.x, -200, iced.transform.position.z);
					this.pauseobj.active = false;
					this.pausehead.Hide(true);
					this.pausestone.Hide(true);
					for (i = 0; i < 6; i += 1) {
						this.setting[i].Hide(true);
					}
				}
			} else {
				// With no overlay left, the bullet gauge fades back in.
				if (!(firealpha >= 1)) {
					this.firealpha += 0.1f;
					this.firepow.SetColor(new Color(1, 1, 1, firealpha));
				}
			}
		}
		if (GameControl.tutorial == 1) {
			if (GameControl.overlay == 2) {
				// Controller 1 shows the five arcade tips, any other value the six balance tips.
				// One tip slides toward 15.5 left of the camera by a tenth of its gap per frame.
				if (GameControl.controler == 1) {
					for (i = 0; i < 5; i += 1) {
						this.arcadetips[i].Hide(false);
					}
					arcadetips[4].transform.position -= new Vector3((arcadetips[4].transform.position.x - (-15.5f + Camera.main.transform.position.x)) / 10, 0, 0);
					this.arcadetips[4].Hide(false);
				} else {
					for (i = 0; i < 6; i += 1) {
						this.balancetips[i].Hide(false);
					}
					balancetips[0].transform.position -= new Vector3((balancetips[0].transform.position.x - (-15.5f + Camera.main.transform.position.x)) / 10, 0, 0);
					this.balancetips[0].Hide(false);
				}
				if (GameControl.controler != 1) {
					balancetips[4].transform.position -= new Vector3(0, (balancetips[4].transform.position.y - (7.8f + Camera.main.transform.position.y)) / 10, 0);
					this.balancetips[4].Hide(false);
					// Phase advances 2 radians per second, so the sixth tip rocks within ±7°.
					this.oversin = oversin + Time.deltaTime * 2;
					this.balancetips[5].transform.rotation = Quaternion.Euler(0, 0, Mathf.Sin(oversin) * 7);
					balancetips[5].transform.position = new Vector3(balancetips[5].transform.position.x, 5 + Camera.main.transform.position.y, balancetips[5].transform.position.z);
					this.balancetips[5].Hide(false);
				}
				if (!(Time.realtimeSinceStartup <= overtipstime)) {
					// After overtipstime, alpha drops 0.025 per frame, so the tips go from 1 to 0
					// in 40 frames.
					this.overalpha -= 0.025f;
					for (i = 0; i < 5; i += 1) {
						this.arcadetips[i].SetColor(new Color(1, 1, 1, overalpha));
						this.balancetips[i].SetColor(new Color(1, 1, 1, overalpha));
					}
					this.balancetips[5].SetColor(new Color(1, 1, 1, overalpha));
					balancetips[5].transform.position = new Vector3(balancetips[5].transform.position.x, 5 + Camera.main.transform.position.y, balancetips[5].transform.position.z);
				}
				// When faded out, the tips are hidden and moved to off. Overlay 3 keeps this block
				// from running again. i is 5 after the loop, so the later line moves
				// balancetips[5].
				if (!(overalpha > 0)) {
					for (i = 0; i < 5; i += 1) {
						Debug.Log("WEG");
						this.arcadetips[i].Hide(true);
						arcadetips[i].transform.position = new Vector3(GameControl.off, arcadetips[i].transform.position.y, arcadetips[i].transform.position.z);
						balancetips[i].Hide(true);
						balancetips[i].transform.position = new Vector3(GameControl.off, balancetips[i].transform.position.y, balancetips[i].transform.position.z);
					}
					balancetips[5].Hide(true);
					balancetips[i].transform.position = new Vector3(GameControl.off, balancetips[i].transform.position.y, balancetips[i].transform.position.z);
					GameControl.overlay = 3;
				}
			}
			if (GameControl.showmessage > 0) {
				// State 1 starts a message: it records it in messagedone, gives it 6 s, sets scale
				// 1.5 and alpha 0, then moves to running state 2.
				if (GameControl.showmessage == 1) {
					GameControl.messagedone[GameControl.message] = 1;
					this.displaytime = Time.realtimeSinceStartup + 6;
					this.scalit = 1.5f;
					this.fademode = 0;
					this.messages.PlayAnim(GameControl.message);
					this.messages.Hide(false);
					this.malpha = 0;
					this.pup = 0;
					GameControl.showmessage = 2;
				}
				// Fade-in: alpha rises 0.1 per frame to 1 and the scale eases from 2.5 toward 1.
				// pup falls by scalit × 0.02 per frame until it reaches -1. Timeout or death
				// switches to fade-out.
				if (fademode == 0) {
					if (!(pup <= -1)) {
						this.pup -= scalit * 0.02f;
					}
					messages.transform.localScale = new Vector3(scalit + 1, messages.transform.localScale.y, messages.transform.localScale.z);
					messages.transform.localScale = new Vector3(messages.transform.localScale.x, scalit + 1, messages.transform.localScale.z);
					if (!(malpha >= 1)) {
						this.malpha += 0.1f;
					}
					messages.SetColor(new Color(1, 1, 1, malpha));
					this.scalit = scalit * 0.99f;
					if (!(Time.realtimeSinceStartup <= displaytime)) {
						scaleit = 0.1f;
						this.fademode = 1;
					}
					if (GameControl.dead == 1) {
						this.fademode = 1;
					}
				}
				// Fade-out: alpha drops only while scalit is above 0.5, and scalit grows 1.02 per
				// frame with pup rising. From 0.9 it takes about 26 frames to reach 1.5, then the
				// message state is cleared.
				if (fademode == 1) {
					messages.transform.localScale = new Vector3(scalit + 1, messages.transform.localScale.y, messages.transform.localScale.z);
					messages.transform.localScale = new Vector3(messages.transform.localScale.x, scalit + 1, messages.transform.localScale.z);
					if (!(scalit <= 0.5f)) {
						if (!(malpha <= 0)) {
							this.malpha -= 0.1f;
						}
						messages.SetColor(new Color(1, 1, 1, malpha));
					}
					if (!(scalit >= 1.5f)) {
						this.scalit = scalit * 1.02f;
						this.pup += scalit * 0.1f;
					} else {
						GameControl.message = 0;
						GameControl.showmessage = 0;
						this.messages.Hide(true);
					}
				}
			}
			// Magic tip state 2, shown only in chapter 0, fades in with deltaTime. tiptime keeps
			// being reset while tipfade is at most 0.2, so the tip lasts about 5 s after passing
			// that level, then moves to state 3.
			if (GameControl.magictip == 2 && GameControl.chapter == 0) {
				this.smokhand.Hide(false);
				smokhand.transform.position = new Vector3(smokhand.transform.position.x, 2.7f + Camera.main.transform.position.y, smokhand.transform.position.z);
				magictip.transform.position = new Vector3(magictip.transform.position.x, -3.4f + Camera.main.transform.position.y, magictip.transform.position.z);
				this.magictip.Hide(false);
				this.magicarrow.Hide(false);
				if (!(tipfade >= 1)) {
					this.tipfade += Time.deltaTime;
					if (!(tipfade > 0.2f)) {
						tiptime = Time.realtimeSinceStartup + 5;
					}
					if (!(tipfade <= 1)) {
						tipfade = 1;
					}
				}
				smokhand.SetColor(new Color(1, 1, 1, tipfade));
				magictip.SetColor(new Color(1, 1, 1, tipfade));
				if (GameControl.ipad == 1) {
					magictip.transform.localScale = new Vector3(2, magictip.transform.localScale.y, magictip.transform.localScale.z);
					magictip.transform.localScale = new Vector3(magictip.transform.localScale.x, 2, magictip.transform.localScale.z);
				}
				this.sinus += Time.deltaTime;
				// The arrow alpha pulses as |sin(3t)|, repeating about every 1.05 s.
				magicarrow.SetColor(new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(sinus * 3))));
				if (!(Time.realtimeSinceStartup <= tiptime)) {
					GameControl.magictip = 3;
				}
			}
			// State 3 fades all three tip sprites out at 1 per second, then hides them and returns
			// to state 0.
			if (GameControl.magictip == 3) {
				if (!(tipfade <= 0)) {
					this.tipfade -= Time.deltaTime;
					if (!(tipfade >= 0)) {
						this.tipfade = 0;
					}
				}
				this.smokhand.SetColor(new Color(1, 1, 1, tipfade));
				this.magictip.SetColor(new Color(1, 1, 1, tipfade));
				this.magicarrow.SetColor(new Color(1, 1, 1, tipfade));
				if (!(tipfade > 0)) {
					this.smokhand.Hide(true);
					this.magictip.Hide(true);
					this.magicarrow.Hide(true);
					GameControl.magictip = 0;
				}
			}
		}
		if (GameControl.selectmagic == 1) {
			Updateweaponcount();
			guiplatteactive = 1;
			// The magic panel closes a sixth of its gap to 0.5 above this object each frame; its
			// icons and counts refresh every frame while it is open.
			guiplatte.transform.position -= new Vector3(0, (guiplatte.transform.position.y - transform.position.y - 0.5f) / 6, 0);
			guiplatte.Hide(false);
			Updatemagic();
		}
		if (GameControl.selectmagic == -1 && guiplatteactive == 1) {
			// On deselect (-1) the panel eases toward 24 above this object and is hidden once past
			// 23.
			guiplatte.transform.position -= new Vector3(0, (guiplatte.transform.position.y - transform.position.y - 24) / 6, 0);
			if (!(guiplatte.transform.position.y <= transform.position.y + 23)) {
				Updateweaponcount();
				guiplatte.Hide(true);
				guiplatteactive = 0;
			}
		}
		// A negative fade steps the fader alpha down by 0.1 at least 0.01 s apart. It stops once
		// the alpha is 0.1 or less, setting fade back to 0.
		if (!(GameControl.fade >= 0)) {
			fader.transform.position = new Vector3(fader.transform.position.x, transform.position.y, fader.transform.position.z);
			if (!(GameControl.fader <= 0)) {
				this.fader.Hide(false);
				if (!(Time.realtimeSinceStartup <= wait)) {
					this.wait = Time.realtimeSinceStartup + 0.01f;
					this.fader.SetColor(new Color(1, 1, 1, GameControl.fader));
					GameControl.fader -= 0.1f;
					if (!(GameControl.fader > 0.1f)) {
						GameControl.fade = 0;
						this.fader.Hide(true);
					}
				}
			}
		}
		if (!(GameControl.fade <= 0)) {
			fader.transform.position = new Vector3(fader.transform.position.x, transform.position.y, fader.transform.position.z);
			// A positive fade steps the fader alpha up until it reaches the fade value, then acts
			// on nextstep. Returning from a win skips these scene loads.
			if (!(GameControl.fader >= GameControl.fade)) {
				this.fader.Hide(false);
				if (!(Time.realtimeSinceStartup <= wait)) {
					this.wait = Time.realtimeSinceStartup + 0.01f;
					GameControl.fader += 0.1f;
					this.fader.SetColor(new Color(1, 1, 1, GameControl.fader));
				}
			} else {
				GameControl.fade = 0;
				if (GameControl.comingfromwin != 1) {
					// "endlevel" with no lives left becomes "gameover" in the same frame, so the
					// next check loads that scene at once.
					if (GameControl.nextstep == "endlevel" && GameControl.lifes <= 0) {
						Debug.Log("gameover");
						GameControl.nextstep = "gameover";
					}
					if (GameControl.nextstep == "gameover") {
						GameControl.viewmode = 1;
						GameControl.screento = 3;
						Application.LoadLevel("gameover");
					}
					if (GameControl.nextstep == "gameoverfrompause") {
						GameControl.viewmode = 1;
						GameControl.screento = 3;
						// The main scene is picked by language; values outside 0 to 3 load
						// nothing.
						if (GameControl.language == 0) {
							Application.LoadLevel("mainEN");
						}
						if (GameControl.language == 1) {
							Application.LoadLevel("mainDE");
						}
						if (GameControl.language == 2) {
							Application.LoadLevel("mainES");
						}
						if (GameControl.language == 3) {
							Application.LoadLevel("mainFR");
						}
					}
				}
			}
		}
		if (!(GameControl.fade > 0)) {
			// While "nextlevel" is pending, the game is frozen and the camera sinks 1 unit per
			// second.
			if (GameControl.nextstep == "nextlevel") {
				GameControl.freeze = 1;
				Camera.main.transform.position -= new Vector3(0, 1 * Time.deltaTime, 0);
			}
			// When the wait ends, the next chapter is unlocked and its first stage named: chapter
			// 0 becomes 1 and nextstep becomes "stage2_1". fade is set to -1 before the loader
			// scene loads.
			if (GameControl.nextstep == "nextlevel" && !(Time.realtimeSinceStartup <= waitfordiamonds) && GameControl.comingfromwin != 1) {
				GameControl.nextlevel = 0;
				GameControl.freeze = 0;
				GameControl.fade = -1;
				GameControl.chapter += 1;
				GameControl.locked[GameControl.chapter] = 0;
				GameControl.nextstep = "stage" + (GameControl.chapter + 1) + "_1";
				SystemManager.savedata();
				Application.LoadLevel("loader");
			}
			// After a win, the game waits for the bonus count to settle, then saves and loads the
			// gameover scene.
			if (GameControl.comingfromwin == 1 && !(Time.realtimeSinceStartup <= waitwithwin)) {
				GameControl.nextlevel = 0;
				GameControl.freeze = 0;
				GameControl.fade = -1;
				SystemManager.savedata();
				Application.LoadLevel("gameover");
			}
		}
		if (GameControl.dead == 1) {
			this.firepow.Hide(true);
		}
		// On death, the pause button fades 0.05 per frame.
		if (GameControl.dead == 1) {
			if (!(palpha <= 0)) {
				this.palpha -= 0.05f;
			}
			pausebut.SetColor(new Color(1, 1, 1, palpha));
		}
	}

	public virtual void  LateUpdate ()
	{
		if (GameControl.showmessage != 0) {
			// Done after Update has advanced scalit and pup. With scalit 1.5 and pup 0, the
			// message sits 14 above the camera at z -15.
			messages.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 8 + scalit * 4 + pup, -15);
		}
	}

	public virtual void  Updatecrystals ()
	{
		// Hides three digit sprites, then shows one per digit, so a count of 1000 or more would
		// need a fourth crys entry.
		this.cn = GameControl.crystals.ToString();
		this.crys[0].Hide(true);
		this.crys[1].Hide(true);
		this.crys[2].Hide(true);
		for (i = 0; i < cn.Length; i += 1) {
			this.crys[i].PlayAnim(cn.Substring(i, 1));
			this.crys[i].Hide(false);
		}
	}

	public virtual void  Updatelifes ()
	{
		// A negative life count is written back as 0 before drawing two digits.
		if (GameControl.lifes < 0) {
			GameControl.lifes = 0;
		}
		this.cn = GameControl.lifes.ToString();
		this.life[0].Hide(true);
		this.life[1].Hide(true);
		for (i = 0; i < cn.Length; i += 1) {
			this.life[i].PlayAnim(cn.Substring(i, 1));
			this.life[i].Hide(false);
		}
	}

	public virtual void  Updatescore ()
	{
		// Hides all five digits first so a shorter score leaves no stale digits.
		for (i = 0; i < 5; i += 1) {
			this.scores[i].Hide(true);
		}
		this.cn = GameControl.score.ToString();
		for (i = 0; i < cn.Length; i += 1) {
			this.scores[i].PlayAnim(cn.Substring(i, 1));
			this.scores[i].Hide(false);
		}
	}

	public virtual void  Updateweapon ()
	{
		// Controller 1 uses the second weapon icon, any other value the first; the frame is the
		// weapon index.
		if (GameControl.controler == 1) {
			weaponicon2.PlayAnim(GameControl.weapon);
		} else {
			weaponicon1.PlayAnim(GameControl.weapon);
		}
		Updateweaponcount();
	}

	public virtual void  Updateweaponcount ()
	{
		// The gauge is shown only for weapons 1 and 2, with frames 0 and 1. Above 50 bullets it
		// sits at -7.5, and below that it is lowered by (50 - bullets) / 30.
		firepow.Hide(true);
		if (GameControl.weapon == 1) {
			firepow.PlayAnim(0);
			if (!(GameControl.bullets <= 50)) {
				firepow.transform.position = new Vector3(firepow.transform.position.x, -7.5f + transform.position.y, firepow.transform.position.z);
			} else {
				firepow.transform.position = new Vector3(firepow.transform.position.x, -7.5f - (50 - GameControl.bullets) / 30 + transform.position.y, firepow.transform.position.z);
			}
			this.firepow.Hide(false);
		}
		if (GameControl.weapon == 2) {
			this.firepow.PlayAnim(1);
			if (!(GameControl.bullets <= 50)) {
				firepow.transform.position = new Vector3(firepow.transform.position.x, -7.5f + transform.position.y, firepow.transform.position.z);
			} else {
				firepow.transform.position = new Vector3(firepow.transform.position.x, -7.5f - (50 - GameControl.bullets) / 30 + transform.position.y, firepow.transform.position.z);
			}
			this.firepow.Hide(false);
		}
	}

	public virtual void  Updatemagic ()
	{
		// Each icon animates only when its count is positive. Icons 2 and 3 also need fireball and
		// rainbow counts above 0.
		if (GameControl.magic[0] > 0) {
			this.icon1.PlayAnim(0);
		} else {
			this.icon1.RevertToStatic();
		}
		if (GameControl.magic[1] != 0 && GameControl.fireball > 0) {
			this.icon2.PlayAnim(0);
		} else {
			this.icon2.RevertToStatic();
		}
		if (GameControl.magic[2] > 0 && GameControl.rainbow > 0) {
			this.icon3.PlayAnim(0);
		} else {
			this.icon3.RevertToStatic();
		}
		if (GameControl.magic[3] > 0) {
			this.icon4.PlayAnim(0);
		} else {
			this.icon4.RevertToStatic();
		}
		if (GameControl.magic[4] > 0) {
			this.icon5.PlayAnim(0);
		} else {
			this.icon5.RevertToStatic();
		}
		if (GameControl.magic[5] > 0) {
			this.icon6.PlayAnim(0);
		} else {
			this.icon6.RevertToStatic();
		}
		this.numsmagic[0].Hide(true);
		this.numsmagic[1].Hide(true);
		this.numsmagic[2].Hide(true);
		// Each count group is centred on its own x offset with 0.8 spacing. A fireball count of 12
		// gives mp = x - 0.5, so its digits sit at x - 0.5 and x + 0.3.
		if (GameControl.fireball > 0) {
			cn = GameControl.fireball.ToString();
			mp = transform.position.x + 0.5f - cn.Length * 0.5f;
			for (i = 0; i < cn.Length; i += 1) {
				this.numsmagic[i].PlayAnim(cn.Substring(i, 1));
				this.numsmagic[i].Hide(false);
				numsmagic[i].transform.position = new Vector3(i * 0.8f + mp, numsmagic[i].transform.position.y, numsmagic[i].transform.position.z);
			}
		}
		this.numsmagic[3].Hide(true);
		this.numsmagic[4].Hide(true);
		this.numsmagic[5].Hide(true);
		if (GameControl.rainbow > 0) {
			cn = GameControl.rainbow.ToString();
			mp = transform.position.x + 7 - cn.Length * 0.5f;
			for (i = 0; i < cn.Length; i += 1) {
				this.numsmagic[i + 3].PlayAnim(cn.Substring(i, 1));
				this.numsmagic[i + 3].Hide(false);
				numsmagic[i + 3].transform.position = new Vector3(i * 0.8f + mp, numsmagic[i + 3].transform.position.y, numsmagic[i + 3].transform.position.z);
			}
		}
		this.numsmagic[6].Hide(true);
		this.numsmagic[7].Hide(true);
		this.numsmagic[8].Hide(true);
		if (GameControl.magic[3] > 0) {
			cn = GameControl.magic[3].ToString();
			mp = transform.position.x - 5.8f - cn.Length * 0.5f;
			for (i = 0; i < cn.Length; i += 1) {
				this.numsmagic[(i + 6)].PlayAnim(cn.Substring(i, 1));
				this.numsmagic[(i + 6)].Hide(false);
				numsmagic[i + 6].transform.position = new Vector3(i * 0.8f + mp, numsmagic[i + 6].transform.position.y, numsmagic[i + 6].transform.position.z);
			}
		}
		this.numsmagic[9].Hide(true);
		this.numsmagic[10].Hide(true);
		this.numsmagic[11].Hide(true);
		if (GameControl.magic[4] > 0) {
			cn = GameControl.magic[4].ToString();
			mp = transform.position.x + 0.6f - cn.Length * 0.5f;
			for (i = 0; i < cn.Length; i += 1) {
				this.numsmagic[(i + 9)].PlayAnim(cn.Substring(i, 1));
				this.numsmagic[(i + 9)].Hide(false);
				numsmagic[i + 9].transform.position = new Vector3(i * 0.8f + mp, numsmagic[i + 9].transform.position.y, numsmagic[i + 9].transform.position.z);
			}
		}
		this.numsmagic[12].Hide(true);
		this.numsmagic[13].Hide(true);
		this.numsmagic[14].Hide(true);
		if (GameControl.magic[5] > 0) {
			cn = GameControl.magic[5].ToString();
			Debug.Log(cn);
			mp = transform.position.x + 7.1f - cn.Length * 0.5f;
			for (i = 0; i < cn.Length; i += 1) {
				this.numsmagic[(i + 12)].PlayAnim(cn.Substring(i, 1));
				this.numsmagic[(i + 12)].Hide(false);
				numsmagic[i + 12].transform.position = new Vector3(i * 0.8f + mp, numsmagic[i + 12].transform.position.y, numsmagic[i + 12].transform.position.z);
			}
		}
	}
}
