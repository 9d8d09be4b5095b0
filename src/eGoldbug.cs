/*
 * Drives a ground-walking enemy that paces back and forth around its spawn x. Start leaves the
 * component disabled, so Update runs only after OnTriggerEnter sees a "near" collider;
 * OnTriggerExit with that tag sets mode back to 0 and disables it again. While enabled, it waits
 * until the GameControl.px/py point is inside rad. It then walks, turning at walls found by a
 * sideways raycast or at the patrol limits, and follows the ground found by a downward raycast.
 * Player contact either destroys it from above or decrements GameControl.lifes, while fire,
 * fireball and ball hits drain power and knock it back.
 */
using System;
using UnityEngine;

[Serializable]
public class eGoldbug : MonoBehaviour
{
    private RaycastHit hit;

    private GameControl gc;

    /// <summary>
    /// 0 waits for the player point to come within rad; 1 patrols. These are the only values
    /// assigned.
    /// </summary>
    private int mode;

    /// <summary>
    /// Walking speed, raised by 0.1 per frame up to about 5 and reset to 0 on each turn or hit.
    /// </summary>
    private float bspeed;

    /// <summary>
    /// -1 walks left, 1 walks right.
    /// </summary>
    private int dir;

    private float zrot;

    /// <summary>
    /// Subtracted from y each frame, times deltaTime, so negative values lift the body.
    /// </summary>
    private float g;

    private float startx;

    private int revert;

    /// <summary>
    /// Ground height recorded by the downward probe while airborne; 0 means nothing has been
    /// recorded yet.
    /// </summary>
    private float lastcoly;

    private float roti;

    public PackedSprite sprite;

    public int dist;

    public float rad;

    /// <summary>
    /// Horizontal knockback added to movement each frame. It decays by 10% per frame and also
    /// shifts both patrol limits.
    /// </summary>
    public float pushx;

    public int power;

    /// <summary>
    /// When nonzero, airborne frames make the body rise instead of fall; each grounded frame resets
    /// it to 0.
    /// </summary>
    public int outofearth;

    private int kill;

    /// <summary>
    /// Set to 5 on each grounded frame and decremented in the air, so full walking speed lasts for
    /// up to 5 frames after leaving the ground.
    /// </summary>
    private int isground;

    /// <summary>
    /// Lets sound 78 play only once for this object.
    /// </summary>
    private int playone;

    /// <summary>
    /// Toggled between 1 and -1 at the start of each Update, so the flip == 1 check runs every
    /// second frame.
    /// </summary>
    private int flip;

    private int shot;

    private SoundControl sc;

    public eGoldbug()
    {
        // Defaults: walk left first, wake radius 30, power 3.
        dir = -1;
        rad = 30;
        power = 3;
        playone = 1;
        flip = 1;
    }

    public virtual void Start()
    {
        // Sets the GameControl.sn entries for the four ids this script later passes to sc.sfx.
        GameControl.sn[77] = 1;
        GameControl.sn[78] = 1;
        GameControl.sn[4] = 1;
        GameControl.sn[11] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        startx = transform.position.x;
        sprite.SetColor(GameControl.levelcol);
        // A dist below 1 falls back to 100, which gives a patrol range from startx - 100 to startx
        // + 100.
        if (dist < 1)
            dist = 100;
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
        // Stays disabled until OnTriggerEnter sees a "near" collider.
        enabled = false;
    }

    public virtual void Update()
    {
        if (GameControl.freeze != 0)
            return;
        flip *= -1;
        if (mode == 0)
        {
            // Wakes when the distance drops below rad. rad then becomes 40, and OnTriggerExit does
            // not restore it, so later wake-ups use the larger radius.
            if (!(
                Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) >=
                rad
            ))
            {
                mode = 1;
                sprite.PlayAnim(0);
                rad = 40;
            }
        }
        else
        {
            if (!sprite.IsAnimating())
                sprite.PlayAnim(0);
            // Starting from 0, about 50 frames of +0.1 bring bspeed to 5.
            if (!(bspeed >= 5))
                bspeed += 0.1f;
            if (dir == -1)
            {
                bool hitLeft = Physics.Raycast(
                    transform.position + new Vector3(0, 2, 0),
                    -Vector3.right,
                    out hit
                );
                // Turns when a wall is within 3 units or x passes startx - dist + pushx. With
                // startx 0, dist 100 and pushx 0, that means x < -100.
                if (
                    hitLeft && hit.distance < 3
                    || !(transform.position.x >= startx - dist + pushx)
                )
                {
                    Vector3 scale = sprite.transform.localScale;
                    scale.x = -1;
                    sprite.transform.localScale = scale;
                    sprite.PlayAnim(0);
                    bspeed = 0;
                    dir = 1;
                    // A leftward knockback below -0.1 is reversed and halved, so -20 becomes 10
                    // and the bug rebounds from the turn point.
                    if (!(pushx >= -0.1f))
                        pushx *= -0.5f;
                }
                else
                {
                    // In the air the walking speed is halved, but pushx still applies in full.
                    if (isground > 0)
                    {
                        transform.position += new Vector3(-bspeed * Time.deltaTime, 0, 0);
                        transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                    }
                    else if (dir == -1 && isground <= 0)
                    {
                        transform.position += new Vector3(-(bspeed * 0.5f) * Time.deltaTime, 0, 0);
                        transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                    }
                }
            }
            if (dir == 1)
            {
                bool hitRight = Physics.Raycast(
                    transform.position + new Vector3(0, 2, 0),
                    Vector3.right,
                    out hit
                );
                // Mirror of the left check, using the right limit startx + dist + pushx.
                if (
                    hitRight && hit.distance < 3
                    || !(transform.position.x <= startx + dist + pushx)
                )
                {
                    shot = -1;
                    Vector3 scale = sprite.transform.localScale;
                    scale.x = 1;
                    sprite.transform.localScale = scale;
                    sprite.PlayAnim(0);
                    dir = -1;
                    bspeed = 0;
                    if (!(pushx <= 0.1f))
                        pushx *= -0.5f;
                }
                else
                {
                    if (isground > 0)
                    {
                        transform.position += new Vector3(bspeed * Time.deltaTime, 0, 0);
                        transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                    }
                    else if (dir == 1 && isground <= 0)
                    {
                        transform.position += new Vector3(bspeed * 0.5f * Time.deltaTime, 0, 0);
                        transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                    }
                }
            }
            // Counts as grounded when a ray cast down from 0.5 units up hits within 2.5 units.
            bool hitGround = Physics.Raycast(
                transform.position + new Vector3(0, 0.5f, 0),
                Vector3.down,
                out hit
            );
            if (hitGround && !(hit.distance >= 2.5f))
            {
                // Landing with g above 5 plays sound 77.
                if (!(g <= 5))
                    sc.sfx(77, transform.position.x, transform.position.y - 1);
                isground = 5;
                outofearth = 0;
                // Each frame, zrot moves a tenth of the way toward the negated w of the rotation
                // from down to the hit normal.
                zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10;
                roti *= 0.9f;
                g = 0;
                // y eases a tenth of the way toward hit.point.y + 1. For example, standing 3 units
                // above that height moves it down 0.3.
                transform.position -= new Vector3(0, (transform.position.y - (hit.point.y + 1)) / 10, 0);
                Quaternion rotation = sprite.transform.rotation;
                rotation.z = zrot;
                sprite.transform.rotation = rotation;
            }
            else
            {
                isground--;
                // While airborne the body tilts by bspeed*2 - pushx*2 degrees; at speed 5 with no
                // knockback that is 10.
                transform.eulerAngles = new Vector3(
                    0,
                    0,
                    bspeed * 2 - pushx * 2
                );
                if (outofearth == 0)
                {
                    // If y is below the recorded height by less than 2 units, y is snapped up to
                    // that height.
                    if (
                        lastcoly != 0
                        && !(transform.position.y >= lastcoly)
                        && !(lastcoly <= transform.position.y - 2)
                        && !(lastcoly >= transform.position.y + 2)
                    )
                    {
                        transform.position = new Vector3(transform.position.x, lastcoly, transform.position.z);
                    }
                    // Records hit.point.y from the downward probe for the next airborne frame.
                    lastcoly = hit.point.y;
                    // Gravity accumulates into g only while outofearth is 0.
                    g += GameControl.grav * Time.deltaTime;
                }
                else
                {
                    if (playone == 1)
                    {
                        playone = 0;
                        sc.sfx(78, transform.position.x, transform.position.y - 1);
                    }
                    // Otherwise g falls by 0.1 per frame, and once it is negative the subtraction
                    // at the end of Update moves the bug upward.
                    g -= 0.1f;
                }
            }
            if (flip == 1)
            {
                // While kill is 0, it stores what sc.into returns for this position; once that
                // value is nonzero, the next check deactivates the object.
                if (kill == 0)
                    kill = sc.into(transform.position.x, transform.position.y);
                else
                {
                    gameObject.active = false;
                    kill++;
                    if (kill >= 20)
                        gameObject.active = false;
                }
            }

            // Knockback decays by 10% per frame: 20, 18, 16.2.
            pushx *= 0.9f;
            // g is applied last, after ground easing and knockback.
            transform.position -= new Vector3(0, g * Time.deltaTime, 0);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Checked before the freeze test, so the bug is enabled even while the game is frozen.
        if (other.gameObject.tag == "near")
            enabled = true;
        if (GameControl.freeze != 0)
            return;
        if (other.gameObject.tag == "Player")
        {
            // Counts as a stomp when py is more than 1 unit above the bug and rv is below 0.75.
            if (!(GameControl.py <= transform.position.y + 1)
                && !(GameControl.rv >= 0.75f))
            {
                sc.flame(transform.position.x, transform.position.y);
                sc.sfx(4, transform.position.x, transform.position.y - 1);
                GameControl.onenem = 1;
                gameObject.active = false;
            }
            else
            {
                bspeed = 0;
                sprite.PlayAnim(1);
                sc.sfx(11, transform.position.x, transform.position.y);
                // Otherwise the player loses a life and the bug is lifted (g -5, y +1) and pushed
                // away from the player. With px left of the bug, pushx is 20 and cdir is -1.
                GameControl.lifes--;
                g = -5;
                transform.position += new Vector3(0, 1, 0);
                if (!(GameControl.px >= transform.position.x))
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
        if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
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
                g += -6;
                transform.position += new Vector3(0, 1, 0);
                if (!(GameControl.px >= transform.position.x))
                    pushx = 20;
                else
                    pushx = -20;
            }
            else
            {
                // Plain fire, and ball before its extra block, costs 1 power, lifts by 2 and
                // pushes 10.
                sprite.PlayAnim(1);
                power--;
                bspeed = 0;
                g += -3;
                transform.position += new Vector3(0, 2, 0);
                if (!(GameControl.px >= transform.position.x))
                    pushx = 10;
                else
                    pushx = -10;
            }
            // A ball also gets this block on top of the previous one: power -5 in all, g -11, y
            // +3, and ±15 replaces ±10. With the default power 3, one ball destroys the bug, a
            // fireball leaves 1, and plain fire needs three hits.
            if (other.gameObject.tag == "ball")
            {
                sprite.PlayAnim(1);
                power -= 4;
                bspeed = 0;
                g += -8;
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
                sc.sfx(11, transform.position.x, transform.position.y);
            // Runs after every hit, including a destroying one, because deactivating the object
            // does not leave the method.
            sc.goldrain(1, transform.position.x, transform.position.y);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Leaving the "near" area resets to waiting mode; rad keeps its current value.
        if (other.gameObject.tag == "near")
        {
            sprite.StopAnim();
            mode = 0;
            enabled = false;
        }
    }
}
