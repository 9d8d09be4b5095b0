/*
 * Runs a stationary fire-spitting enemy tied to a door. It sleeps with Update disabled until a
 * "near" trigger enables it, and wakes when the player comes within 32 units. Once awake it tilts
 * its sprite toward a player on its left, hurts a player touching the dummy point, and launches
 * one of five pooled projectiles every two seconds. Fire, fireball and ball hits drain power. At
 * zero, mode 3 plays a death sequence that moves the "finaldoor" object, drops and spins the
 * sprite with flames and gold rain, then parks both transforms at GameControl.off and deactivates
 * the object.
 */
using System;
using UnityEngine;

[Serializable]
public class eGargoyle : MonoBehaviour
{
    private GameControl gc;
    /// <summary>
    /// 0 asleep, 1 awake and attacking, 3 dying; Update and both trigger handlers branch on it.
    /// </summary>
    private int mode;
    private int wait = -1;
    /// <summary>
    /// Realtime moment after which the next projectile may launch; each launch and each
    /// non-fireball hit pushes it two seconds ahead.
    /// </summary>
    private float timer;
    /// <summary>
    /// Realtime throttle so sound 4 for fireball hits plays at most once every half second.
    /// </summary>
    private float firetimer;
    public float rad = 50;
    public PackedSprite sprite;
    /// <summary>
    /// Fire and fireballs cost 1 and balls 3, so 20 lasts for example 20 fireball hits or 7 ball
    /// hits.
    /// </summary>
    public int power = 20;
    public GameObject gfire;
    /// <summary>
    /// Pool of projectiles; one sitting within 10 units of GameControl.off on x counts as free.
    /// Start fills indices 0 to 4, so the array needs at least five slots.
    /// </summary>
    public GameObject[] garfire;
    public GameObject gitter;
    /// <summary>
    /// Death countdown: (int)(100 - deltaTime) truncates to 99, so it drops by one per frame while
    /// deltaTime is below one and ends the sequence after about 100 frames.
    /// </summary>
    private int gitterdown = 100;
    private float zrot;
    /// <summary>
    /// Grows by one per death frame and drives the door, fall and spin speeds together.
    /// </summary>
    private float gitterspeed;
    /// <summary>
    /// Frames until the next death flame burst; truncation makes it lose one per frame, like
    /// gitterdown.
    /// </summary>
    private int wush = 20;
    private int shoto = 1;
    private int i;
    /// <summary>
    /// Leftward drift of the falling sprite, cut by 7% per frame: 10, 9.3, 8.65 and so on.
    /// </summary>
    private float xsp = 10;
    /// <summary>
    /// Spawn point for projectiles and centre of contact damage, separate from the root position.
    /// </summary>
    public GameObject dummy;
    /// <summary>
    /// Death-sequence door direction: 2 up, 1 right, any other value down.
    /// </summary>
    public int doordir;
    private int godead;
    /// <summary>
    /// Hit-flash opacity: a hit sets 0.4 and each awake frame adds 0.1, reaching 1 again after six
    /// frames.
    /// </summary>
    private float alpha = 1f;
    private SoundControl sc;

    /// <summary>
    /// Marks sound ids 68, 67 and 69 in GameControl.sn, tints the sprite, and spawns five
    /// projectiles parked at x = GameControl.off.
    /// </summary>
    public void Start()
    {
        // Preload.
        GameControl.sn[68] = 1;
        GameControl.sn[67] = 1;
        GameControl.sn[69] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        sprite.SetColor(GameControl.levelcol);
        for(i=0;i<5;i++)garfire[i] = (GameObject)Instantiate(gfire, new Vector3(GameControl.off,1,0), Quaternion.Euler(0,0,0));
        // Overrides any assigned door with the scene object named finaldoor, which must exist
        // before the death sequence moves it.
        gitter = GameObject.Find("finaldoor");
        enabled = false;
    }

    /// <summary>
    /// Freeze pauses everything here, but timer and firetimer use real time, so a shot may fire on
    /// the first frame after a freeze ends.
    /// </summary>
    public void Update()
    {
        if (GameControl.freeze == 0)
        {
            if (mode == 0)
            {
                // The wake sound is placed 15 units from the player on the gargoyle's side.
                if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 32)
                {
                    mode = 1;
                    if (transform.position.x > GameControl.px) sc.sfx(68, GameControl.px + 15, GameControl.py);
                    else sc.sfx(68, GameControl.px - 15, GameControl.py);
                }               
            }
            else
            {
                sprite.SetColor(new Color(1, 1, 1, alpha));
                if (alpha < 1)alpha += 0.1f;       
                // WALK.
                if(mode == 1)
                {            
                    // Aims only while the player is 2 to 30 units to the left, easing 1/20 of the
                    // gap per frame toward (px - x) * 1.5 + 45. A player 10 units left gives a
                    // target of 30 degrees.
                    if (GameControl.px > transform.position.x - 30 && GameControl.px < transform.position.x - 2)
                    {
                        zrot -= (zrot - ((GameControl.px - transform.position.x) * 1.5f + 45)) / 20;
                        sprite.transform.rotation = Quaternion.Euler(0, 0, zrot);
                    }
                    // HIT.
                    if (Vector3.Distance(dummy.transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 5)
                    {                    
                        // This check runs every awake frame, so damage repeats while the player
                        // stays within 5 units of the dummy; cdir is -3 whichever side they are
                        // on.
                        GameControl.cdir = -3;
                        GameControl.lifes--;
                        GameControl.contact = 1;
                    }
                    // FIRE.
                    if(Time.realtimeSinceStartup > timer)
                    {
                        // Takes the first parked projectile. If all five are out, nothing fires
                        // and timer stays expired, so the search repeats next frame.
                        for(i=0;i<5;i++)
                        {
                            if(garfire[i].transform.position.x <= GameControl.off+10)
                            {
                                Vector3 firepos = garfire[i].transform.position;
                                firepos.x = dummy.transform.position.x;
                                firepos.y = dummy.transform.position.y;
                                firepos.z = transform.position.z + 0.5f;
                                garfire[i].transform.position = firepos;
                                // SOUND.
                                sc.sfx(67, transform.position.x - 5, transform.position.y - 1);
                                timer = Time.realtimeSinceStartup + 2;
                                break;
                            }
                        }                    
                    }
                }
                // DEATH.
                if(mode == 3)
                {
                    // The sequence ends by parking and deactivating when gitterdown reaches zero,
                    // godead passes 100, or the sprite drops 15 units below the player.
                    if(gitterdown > 0)
                    {
                        gitterdown = (int)(gitterdown - Time.deltaTime);
                        gitterspeed += 1;
                        // SOUND.
                        if (gitterspeed == 20)sc.sfx(69, transform.position.x - 2, transform.position.y - 2);
                        zrot += gitterspeed * Time.deltaTime;
                        // FIRE.
                        wush = (int)(wush - Time.deltaTime);
                        // Flames only while the sprite is above py - 1. Each burst resets wush to
                        // 10–19 frames, because integer Random.Range(0, 10) yields 0 to 9.
                        if(sprite.transform.position.y > GameControl.py - 1 && wush <= 0)
                        {
                            wush = 10 + UnityEngine.Random.Range(0, 10);
                            // SOUND.
                            sc.sfx(67, transform.position.x - 5, transform.position.y - 1);
                            // Jitter is (0..9 - 5) * 0.5, that is -2.5 to 2 units per axis, plus 3
                            // units to the right.
                            sc.flame(sprite.transform.position.x + (UnityEngine.Random.Range(0, 10) - 5) * 0.5f + 3, sprite.transform.position.y + (UnityEngine.Random.Range(0, 10) - 5) * 0.5f);
                        }
                        // DOOR UP.
                        if (doordir == 2) gitter.transform.position += new Vector3(0, gitterspeed * Time.deltaTime, 0);
                        // DOOR RIGHT.
                        else if (doordir == 1) gitter.transform.position += new Vector3(gitterspeed * Time.deltaTime, 0, 0);
                        // DOOR DOWN.
                        else gitter.transform.position -= new Vector3(0, gitterspeed * Time.deltaTime, 0);                        
                        // FALL.
                        sprite.transform.position -= new Vector3(0, gitterspeed * Time.deltaTime * 0.3f, 0);
                        sprite.transform.position -= new Vector3(xsp * Time.deltaTime, 0, 0);
                        xsp *= 0.93f;
                        // FX.
                        if (sprite.transform.position.y > GameControl.py - 1)
                            sc.goldrain(1, sprite.transform.position.x - UnityEngine.Random.Range(0, 5) - 5, sprite.transform.position.y + 2);
                        // ROTATE.
                        sprite.transform.rotation = Quaternion.Euler(0, 0, zrot);
                        godead++;
                        if (godead > 100)
                        {
                            // The sprite was moved apart from the root during the fall, so both
                            // positions are parked separately.
                            transform.position = new Vector3(GameControl.off, transform.position.y, transform.position.z);
                            sprite.transform.position = new Vector3(GameControl.off, sprite.transform.position.y, sprite.transform.position.z);
                            transform.gameObject.active = false;
                        }
                        if(sprite.transform.position.y < GameControl.py - 15)
                        {
                            transform.position = new Vector3(GameControl.off, transform.position.y, transform.position.z);
                            sprite.transform.position = new Vector3(GameControl.off, sprite.transform.position.y, sprite.transform.position.z);
                            transform.gameObject.active = false;
                        }
                    }
                    else
                    {
                        transform.position = new Vector3(GameControl.off, transform.position.y, transform.position.z);
                        sprite.transform.position = new Vector3(GameControl.off, sprite.transform.position.y, sprite.transform.position.z);
                        transform.gameObject.active = false;
                    }
                }
            }
        }   
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near") enabled = true;
        if (GameControl.freeze == 0)
        {
            // HIT.
            if (other.gameObject.tag == "Player")
            {
                // Contact hurts only when the player is more than 2.5 units above the origin and
                // GameControl.rv is below 0.5; cdir is -2 or 2 by side.
                if (GameControl.py > transform.position.y + 2.5f && GameControl.rv < 0.5f)
                {
                    GameControl.lifes--;
                    if (GameControl.px < transform.position.x) GameControl.cdir = -2;
                    else GameControl.cdir = 2;
                    GameControl.contact = 1;
                }
            }
            // HIT.
            if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
            {
                alpha = 0.4f;
                if(other.gameObject.tag == "fireball")
                {
                    // SOUND.
                    if (GameControl.px < transform.position.x) sc.polar(other.gameObject.transform.position.x + 3, other.gameObject.transform.position.y);
                    else sc.polar(other.gameObject.transform.position.x - 3, other.gameObject.transform.position.y);
                    if(Time.realtimeSinceStartup > firetimer)
                    {
                        sc.sfx(4, transform.position.x, transform.position.y);
                        firetimer = Time.realtimeSinceStartup + 0.5f;
                    }
                    // Parks the fireball at GameControl.off so it cannot hit again.
                    other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
                    power--;
                }
                else
                {
                    // Fire and ball hits also delay the next projectile by two seconds; fireball
                    // hits do not.
                    timer = Time.realtimeSinceStartup + 2;
                    power--;
                }
                // Balls pass the branch above too, so they cost 1 + 2 = 3 power.
                if (other.gameObject.tag == "ball") power -= 2;
                if (power <= 0)
                {
                    GameControl.saveachievement = 8;
                    sc.flame(transform.position.x, transform.position.y);
                    sc.sfx(4, transform.position.x, transform.position.y);
                    sc.sfx(68, transform.position.x - 5, transform.position.y - 1);
                    // Mode 3 starts the per-frame death sequence and keeps OnTriggerExit from
                    // resetting the enemy.
                    mode = 3;                    
                }
            }            
        }     
    }
    
    /// <summary>
    /// Leaving "near" resets to dormant, so the wake sound plays again on return; a death
    /// sequence runs to its end.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near" && mode != 3)
        {
            mode = 0;
            enabled = false;
        }
    }
}
