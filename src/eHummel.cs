/*
 * Drives a flying enemy that hovers around its spawn point and dives at the player. Start leaves
 * it disabled; a "near" trigger enables it, and leaving that trigger sets mode back to 0 and
 * disables it again. Mode 0 waits until the GameControl.px/py point is inside rad, and mode 1 bobs
 * around the start while facing the player. Mode 2 dives to the position captured when the player
 * came within playerdis, and mode 3 flies back to the start before returning to mode 1. Player
 * contact either destroys it from above or costs a life, and weapon hits drain power and force
 * mode 3.
 */
using System;
using UnityEngine;

[Serializable]
public class eHummel : MonoBehaviour
{
    private GameControl gc;

    private float startx;

    private float starty;

    private float sinus;

    /// <summary>
    /// 0 waiting, 1 hovering, 2 diving, 3 returning. The mode blocks run in order, so a switch from
    /// 1 to 2 or from 2 to 3 takes its first step in the same Update.
    /// </summary>
    private int mode;

    /// <summary>
    /// Default 1, so any weapon hit destroys it unless the value is raised.
    /// </summary>
    public int power;

    /// <summary>
    /// Frames spent within 2 units of the dive target.
    /// </summary>
    private int wait;

    private float down;

    private int dir;

    /// <summary>
    /// Dive target x, captured once when the dive starts, together with ty.
    /// </summary>
    private float tx;

    private float ty;

    private float bspeed;

    /// <summary>
    /// Knockback added to x each frame, decaying by 5% per frame.
    /// </summary>
    private float pushx;

    public float rad;

    public float playerdis;

    public PackedSprite sprite;

    private SoundControl sc;

    public eHummel()
    {
        // Defaults: power 1, facing left, wakes within 50 units, dives within 15.
        power = 1;
        dir = -1;
        rad = 50;
        playerdis = 15;
    }

    public virtual void Start()
    {
        GameControl.sn[19] = 1;
        GameControl.sn[4] = 1;
        GameControl.sn[21] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        startx = transform.position.x;
        starty = transform.position.y;
        sprite.SetColor(GameControl.levelcol);
        // Stays disabled until OnTriggerEnter sees a "near" collider.
        enabled = false;
    }

    public virtual void Update()
    {
        if (GameControl.freeze != 0)
            return;
        if (mode == 0)
        {
            if (
                !(
                    Vector3.Distance(
                        transform.position,
                        new Vector3(GameControl.px, GameControl.py, 0)
                    ) >= rad
                )
            )
                mode = 1;
        }
        else
        {
            if (!sprite.IsAnimating())
                sprite.PlayAnim(0);
            // Flips the sprite's x scale once each time the player crosses to the other side; dir
            // holds the current facing so the flip does not repeat every frame.
            if (!(GameControl.px <= transform.position.x) && dir == -1)
            {
                sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
                dir = 1;
            }
            if (!(GameControl.px >= transform.position.x) && dir == 1)
            {
                sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
                dir = -1;
            }
            if (mode == 1)
            {
                // y eases a tenth of the way toward starty + sin(sinus), which bobs it within
                // about 1 unit of the start height.
                transform.position -= new Vector3(0, (transform.position.y - (starty + Mathf.Sin(sinus))) / 10, 0);
                // x moves by a thirtieth of the vertical gap to a cosine curve, so it sways with
                // the bob rather than easing back to startx.
                transform.position -= new Vector3((transform.position.y - (starty + Mathf.Cos(sinus + 0.25f))) / 30, 0, 0);
                // Halving bspeed every frame makes the tilt left over from a dive or return fade
                // while hovering.
                bspeed *= 0.5f;
                // sinus advances one radian per second, so one bob cycle lasts about 6.3 s.
                sinus += 1 * Time.deltaTime;
                // Within playerdis of the player it plays sound 19, captures the player's position
                // as the target, restarts sinus at 0 and starts the dive.
                if (
                    !(
                        Vector3.Distance(
                            transform.position,
                            new Vector3(GameControl.px, GameControl.py, 0)
                        ) >= playerdis
                    )
                )
                {
                    sc.sfx(19, transform.position.x, transform.position.y);
                    down = 2;
                    tx = GameControl.px;
                    ty = GameControl.py;
                    wait = 0;
                    sinus = 0;
                    mode = 2;
                }
            }
            if (mode == 2)
            {
                if (!(bspeed >= 5))
                    bspeed += 0.25f;
                // x closes a thirtieth and y a tenth of the gap per frame, so the drop is faster
                // than the sideways approach.
                transform.position -= new Vector3((transform.position.x - tx) / 30, 0, 0);
                transform.position -= new Vector3(0, (transform.position.y - ty) / 10, 0);
                // wait counts only frames spent inside 2 units of the target; after 21 such frames
                // the enemy returns.
                if (!(Vector3.Distance(transform.position, new Vector3(tx, ty, 0)) >= 2))
                {
                    wait++;
                    bspeed *= 0.75f;
                }
                if (wait > 20)
                {
                    mode = 3;
                    bspeed = 0;
                }
            }
            if (mode == 3)
            {
                if (!(bspeed >= 5))
                    bspeed += 0.25f;
                // The return is faster horizontally (1/20 per frame) than vertically (1/40);
                // within 1 unit of the start it hovers again.
                transform.position -= new Vector3((transform.position.x - startx) / 20, 0, 0);
                transform.position -= new Vector3(0, (transform.position.y - starty) / 40, 0);
                if (
                    !(
                        Vector3.Distance(
                            transform.position,
                            new Vector3(startx, starty, 0)
                        ) >= 1
                    )
                )
                    mode = 1;
            }
            // The tilt sign is reversed while diving, so it leans the opposite way from hovering
            // or returning. With bspeed 5 and no knockback the angle is 15 degrees.
            if (mode == 2)
            {
                if (dir == -1)
                    transform.eulerAngles = new Vector3(
                        0,
                        0,
                        bspeed * 3 - pushx
                    );
                else
                    transform.eulerAngles = new Vector3(
                        0,
                        0,
                        -(bspeed * 3) - pushx
                    );
            }
            else if (dir == -1)
                transform.eulerAngles = new Vector3(
                    0,
                    0,
                    -(bspeed * 3) - pushx
                );
            else
                transform.eulerAngles = new Vector3(
                    0,
                    0,
                    bspeed * 3 - pushx
                );
            transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
            pushx *= 0.95f;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near")
            enabled = true;
        if (GameControl.freeze != 0)
            return;
        if (other.gameObject.tag == "Player")
        {
            // Counts as a stomp when py is more than 2 units above the enemy and rv is below 0.5.
            if (!(GameControl.py <= transform.position.y + 2)
                && !(GameControl.rv >= 0.5f))
            {
                sc.flame(transform.position.x, transform.position.y + 1);
                sc.sfx(4, transform.position.x, transform.position.y - 1);
                GameControl.onenem = 1;
                gameObject.active = false;
            }
            else
            {
                // Otherwise the player loses a life and the enemy heads back to its start; it gets
                // no knockback of its own.
                sprite.PlayAnim(1);
                mode = 3;
                GameControl.lifes--;
                sc.sfx(21, transform.position.x, transform.position.y);
                if (!(GameControl.px >= transform.position.x))
                    GameControl.cdir = -1;
                else
                    GameControl.cdir = 1;
                GameControl.contact = 1;
            }
        }
        if (
            other.gameObject.tag == "fire" || other.gameObject.tag == "fireball"
            || other.gameObject.tag == "ball"
        )
        {
            if (other.gameObject.tag == "fireball")
            {
                if (!(GameControl.px >= transform.position.x))
                    sc.polar(transform.position.x + 1, transform.position.y);
                else
                    sc.polar(transform.position.x - 1, transform.position.y);
                // Moves the fireball to x = GameControl.off.
                other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
                sprite.PlayAnim(1);
                power -= 2;
                bspeed = 0;
                if (!(GameControl.px >= transform.position.x))
                    pushx = 20;
                else
                    pushx = -20;
            }
            else
            {
                sprite.PlayAnim(1);
                power--;
                bspeed = 0;
                if (!(GameControl.px >= transform.position.x))
                    pushx = 10;
                else
                    pushx = -10;
            }
            // Every weapon hit sends it back toward the start.
            mode = 3;
            // A ball adds to the previous block: power -5 in all, y +1, and pushx ±15.
            if (other.gameObject.tag == "ball")
            {
                sprite.PlayAnim(1);
                power -= 4;
                bspeed = 0;
                transform.position += new Vector3(0, 1, 0);
                if (!(GameControl.px >= transform.position.x))
                    pushx = 15;
                else
                    pushx = -15;
            }
            if (power <= 0)
            {
                sc.flame(transform.position.x, transform.position.y);
                sc.sfx(4, transform.position.x, transform.position.y);
                sc.goldrain(3, transform.position.x, transform.position.y);
                gameObject.active = false;
            }
            else
                sc.sfx(19, transform.position.x, transform.position.y);
            // Runs after every weapon hit, a destroying one included.
            sc.goldrain(1, transform.position.x, transform.position.y);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            // Leaving the "near" area resets to waiting; position and sinus are kept.
            sprite.StopAnim();
            mode = 0;
            enabled = false;
        }
    }
}
