/*
 * Drives a floating enemy that stays dormant until the player comes within rad. It then turns to
 * face the player, accelerates toward a spot just above them, and tilts with its speed. Touching
 * the player winds up a slap that lands a quarter second later only if the player is still within
 * 3 units, dealing damage and knocking the ghost back through pushx. Fire, fireball and ball hits
 * cost power, stop it and push it away. At zero it bursts into gold and deactivates.
 */
using System;
using UnityEngine;

[Serializable]
public class eGhost : MonoBehaviour
{
    private GameControl gc;
    private float sinus;
    /// <summary>
    /// 0 dormant, 1 chasing.
    /// </summary>
    private int mode;
    /// <summary>
    /// Fire costs 1, fireballs 2 and balls 5, so one ball or two fireballs destroy it.
    /// </summary>
    public int power = 3;
    private int wait;
    private float down;
    /// <summary>
    /// Facing, -1 left and 1 right; tracked so the sprite's x scale is only negated on a change.
    /// </summary>
    private int dir = -1;
    /// <summary>
    /// Horizontal knockback velocity, added each chasing frame and multiplied by 0.9, so 20 becomes
    /// 18, then 16.2. It also subtracts from the tilt angle.
    /// </summary>
    private float pushx;
    /// <summary>
    /// Chase speed, grown by 2 per second until it reaches 5. Hits reset it to 0 and a landed slap
    /// to 2. The tilt is five times this value, so full speed with no push leans 25 degrees.
    /// </summary>
    private float bspeed;
    private int revert;
    /// <summary>
    /// Wake distance: 30 at first and 40 after the first wake, so re-waking after a reset happens
    /// from farther away.
    /// </summary>
    public float rad = 30;
    public PackedSprite sprite;
    /// <summary>
    /// Realtime end of the slap windup; a new slap cannot start before it passes.
    /// </summary>
    private float box;
    /// <summary>
    /// 1 while a slap is wound up and not yet resolved.
    /// </summary>
    private int slap;
    private SoundControl sc;

    /// <summary>
    /// Marks sound ids 73, 39 and 45 in GameControl.sn, tints the sprite, and disables Update until
    /// a "near" trigger enables it.
    /// </summary>
    public void Start()
    {
        // Preload.
        GameControl.sn[73] = 1;
        GameControl.sn[39] = 1;
        GameControl.sn[45] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        sprite.SetColor(GameControl.levelcol);   
        enabled = false;
    }

    public void Update()
    {
        if (GameControl.freeze == 0)
        {

            if (mode == 0)
            {
                // This also runs after OnTriggerExit resets mode to 0, since that handler leaves
                // Update enabled.
                if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < rad)
                {
                    mode = 1;
                    // SOUND.
                    if (transform.position.x > GameControl.px) sc.sfx(73, GameControl.px + 15, GameControl.py);
                    else sc.sfx(73, GameControl.px - 15, GameControl.py);
                    sprite.PlayAnim(0);
                    rad = 40;
                }
            }
            else
            {
                // Restarts animation 0 whenever the current one ends, so a hit or slap animation
                // falls back to the loop.
                if (!sprite.IsAnimating()) sprite.PlayAnim(0);
                // FLIP.
                if (GameControl.px > transform.position.x + 0.2f)
                {
                    // A 0.2-unit dead zone on each side keeps the sprite from flipping every frame
                    // when the player is nearly level with it on x.
                    if(dir == -1)
                    {
                        sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
                        dir = 1;
                    }
                }
                else if (GameControl.px < transform.position.x - 0.2f)
                {
                    if(dir == 1)
                    {
                        sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
                        dir = -1;
                    }
                }
                // NORMAL.
                if (mode == 1)
                {
                    if (bspeed < 5) bspeed += 2 * Time.deltaTime;
                    // MOVE.
                    if (transform.position.x > GameControl.px - 0.2f)
                    {
                        // Within 0.2 units of the player both horizontal moves apply and cancel,
                        // so the ghost holds still instead of jittering.
                        transform.position -= new Vector3(bspeed * Time.deltaTime, 0, 0);
                    }
                    // MOVE.
                    if (transform.position.x < GameControl.px + 0.2f)
                    {
                        transform.position += new Vector3(bspeed * Time.deltaTime, 0, 0);
                    }
                    // MOVE.
                    if (transform.position.y > GameControl.py + 0.75f)
                    {
                        // Vertical chase runs at half speed toward the band from py + 0.25 to py +
                        // 0.75, so it hovers slightly above the player.
                        transform.position -= new Vector3(0, bspeed * 0.5f * Time.deltaTime, 0);
                    }
                    // MOVE.
                    if (transform.position.y < GameControl.py + 0.25f)
                    {
                        transform.position += new Vector3(0, bspeed * 0.5f * Time.deltaTime, 0);
                    }
                    // PUSH.
                    transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                    // Keeps z at 0, matching the z of 0 used for the player in every distance
                    // check.
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                    pushx *= 0.9f;
                }
                // SLAP.
                if (Time.realtimeSinceStartup > box && slap == 1)
                {
                    // Resolves once after the 0.25 s windup. Within 3 units, the player loses a
                    // life, cdir is -1 if they are on the left and 1 otherwise, and the ghost is
                    // pushed 20 units/s away from them.
                    slap = 0;
                    if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 3)
                    {
                        bspeed = 2;
                        sc.sfx(39, transform.position.x, transform.position.y);
                        GameControl.lifes--;
                        if (GameControl.px < transform.position.x)
                        {
                            GameControl.cdir = -1;
                            pushx = 20;
                        }
                        else
                        {
                            GameControl.cdir = 1;
                            pushx = -20;
                        }
                        GameControl.contact = 1;
                    }
                }
                // BRAKE.
                if (dir == -1) transform.eulerAngles = new Vector3(0, 0, (bspeed * 5) - pushx);
                else transform.eulerAngles = new Vector3(0, 0, (-bspeed * 5) - pushx);           
            }
        }   
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near") enabled = true;
        if (GameControl.freeze == 0)
        {
            // SLAP.
            if (other.gameObject.tag == "Player" && box < Time.realtimeSinceStartup && slap != 1)
            {
                // Starts only on a Player trigger, when no slap is pending and the previous windup
                // has expired.
                slap = 1;
                sprite.PlayAnim(1);
                box = Time.realtimeSinceStartup + 0.25f;
            }
            // HIT.
            if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
            {
                if(other.gameObject.tag == "fireball")
                {
                    // SOUND.
                    if (GameControl.px < transform.position.x) sc.polar(transform.position.x + 1, transform.position.y);
                    else sc.polar(transform.position.x - 1, transform.position.y);                 
                    // Parks the fireball at GameControl.off so it is spent.
                    other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
                    sprite.PlayAnim(1);
                    power-=2;
                    bspeed = 0;
                    if (GameControl.px < transform.position.x)pushx = 20;
                    else pushx = -20;
                }
                else
                {
                    sprite.PlayAnim(1);
                    power--;
                    bspeed = 0;
                    if (GameControl.px < transform.position.x) pushx = 20;
                    else pushx = -20;
                }
                // A ball first takes the branch above for 1 power, then 4 more. It is lifted one
                // unit, and its push is overwritten to 15.
                if(other.gameObject.tag == "ball")
                {
                    sprite.PlayAnim(1);
                    power -= 4;
                    bspeed = 0;
                    transform.position += new Vector3(0, 1, 0);
                    if (GameControl.px < transform.position.x) pushx = 15;
                    else pushx = -15;
                }
                // The gold rain after this branch still plays on a kill, so death gives goldrain 3
                // and then 1.
                if (power <= 0)
                {                   
                    sc.flame(transform.position.x, transform.position.y);
                    sc.sfx(4, transform.position.x, transform.position.y);
                    sc.goldrain(3, transform.position.x, transform.position.y);
                    transform.gameObject.active = false;
                }
                else sc.sfx(45, transform.position.x, transform.position.y);
                sc.goldrain(1, transform.position.x, transform.position.y);
            }
        }   
    }

    /// <summary>
    /// Stops the animation and returns to dormant, but leaves Update enabled so the wake check
    /// keeps running with the larger rad.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            sprite.StopAnim();           
            mode = 0;
        }
    }
}
