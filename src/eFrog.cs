/*
 * Runs a frog enemy that wakes on a "near" trigger and becomes active once the player is within
 * rad units. While active it turns toward the player, spits on a timer and settles onto the ground
 * beneath it. Its two spit objects are created once in Start, parked at GameControl.off, and moved
 * beside the frog to fire. OnTriggerEnter handles player contact and damage from fire, fireball
 * and ball, sharing timer, g and pushx with Update. The frog deactivates when stomped or when
 * power reaches 0 or below.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class eFrog : MonoBehaviour
{
    private RaycastHit hit;
    private GameControl gc;
    private int mode;
    private int dir = -1;
    private int wait = -1;
    private float timer;
    private float pushx;
    private float g;
    private float zrot;
    public float rad = 50;
    public PackedSprite sprite;
    public int power = 3;
    public GameObject fxfrogspitL;
    public GameObject fxfrogspitR;
    private GameObject newshotL;
    private GameObject newshotR;
    private int revert;
    private int flip = 1;
    private float bspeed;
    private SoundControl sc;

    public virtual void Start()
    {
        // Marks the GameControl.sn entries matching the sfx ids used here: 18 for spitting and 4
        // for dying.
        GameControl.sn[18] = 1;
        GameControl.sn[4] = 1;
        sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        sprite.SetColor(GameControl.levelcol);
        newshotL =
            (GameObject)
            Object.Instantiate(fxfrogspitL, new Vector3(GameControl.off, 0, 0), Quaternion.Euler(0, 0, 0));
        newshotR =
            (GameObject)
            Object.Instantiate(fxfrogspitR, new Vector3(GameControl.off, 0, 0), Quaternion.Euler(0, 0, 0));
        var pos = transform.position;
        pos.z = 0;
        transform.position = pos;
        enabled = false;
    }

    public virtual void Update()
    {
        if (GameControl.freeze == 0)
        {
            // flip alternates every frame, so the ground raycast below runs on every other frame.
            flip *= -1;
            if (mode == 0)
            {
                if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) >= rad))
                    mode = 1;
            }
            else
            {
                // wait counts down frames after a spit starts. The projectile is placed only on
                // the frame it reaches 0, five frames after the animation begins, and it keeps
                // falling below 0 afterwards.
                wait--;
                if (dir == -1)
                {
                    // Facing left, it spits when the player is less than 6 units below it and
                    // further right than 15 units to its left. The timer limits spits to one every
                    // 2 seconds.
                    if (!(GameControl.py <= transform.position.y - 6))
                        if (!(GameControl.px <= transform.position.x - 15))
                        {
                            if (!(Time.realtimeSinceStartup <= timer))
                            {
                                timer = Time.realtimeSinceStartup + 2;
                                sc.sfx(18, transform.position.x, transform.position.y);
                                wait = 5;
                                sprite.PlayAnim(0);
                            }

                            if (wait == 0)
                                newshotL.transform.position = transform.position + new Vector3(-1.5f, 2.3f, 1);
                        }

                    // Once the player passes 0.2 to the right of the frog, the frog mirrors its
                    // sprite and faces right. The timer moves 1 second ahead, so it cannot spit on
                    // the frame it turns.
                    if (!(GameControl.px <= transform.position.x + .2f))
                    {
                        var scale = sprite.transform.localScale;
                        scale.x = -sprite.transform.localScale.x;
                        sprite.transform.localScale = scale;
                        timer = Time.realtimeSinceStartup + 1;
                        dir = 1;
                    }
                }

                if (dir == 1)
                {
                    if (!(GameControl.py <= transform.position.y - 6))
                    {
                        // Facing right, the horizontal check only gates starting a spit. A started
                        // spit is still placed when wait reaches 0, as long as the player stays
                        // less than 6 units below.
                        if (!(GameControl.px >= transform.position.x + 15))
                            if (!(Time.realtimeSinceStartup <= timer))
                            {
                                timer = Time.realtimeSinceStartup + 2;
                                sc.sfx(18, transform.position.x, transform.position.y);
                                wait = 5;
                                sprite.PlayAnim(0);
                            }

                        if (wait == 0)
                            newshotR.transform.position = transform.position + new Vector3(1.5f, 2.3f, 1);
                    }

                    if (!(GameControl.px >= transform.position.x - .2f))
                    {
                        var scale = sprite.transform.localScale;
                        scale.x = -sprite.transform.localScale.x;
                        sprite.transform.localScale = scale;
                        timer = Time.realtimeSinceStartup + 1;
                        dir = -1;
                    }
                }

                if (flip == 1)
                {
                    var grounded = Physics.Raycast(transform.position + new Vector3(0, 3, 0), Vector3.down, out hit);
                    // The ray starts 3 units up, so a hit under 3.5 means ground within 0.5 units
                    // below the frog.
                    if (grounded && !(hit.distance >= 3.5f))
                    {
                        // zrot eases a tenth of the way toward minus the w component of the
                        // rotation from down to the surface normal. Half of it is then written
                        // directly into the quaternion's z component.
                        zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10;
                        var rot = sprite.transform.rotation;
                        rot.z = zrot * .5f;
                        sprite.transform.rotation = rot;
                        g = 0;
                        var settlePos = transform.position;
                        // Eases the height a tenth of the way toward 0.25 below the ground on each
                        // check. With y at 5 and ground at 5, the target is 4.75 and y becomes
                        // 4.975.
                        settlePos.y = transform.position.y - ((transform.position.y - (hit.point.y - .25f)) / 10);
                        transform.position = settlePos;
                    }
                    else
                    {
                        // In the air g grows by GameControl.grav per second, and the body tilts by
                        // twice pushx in degrees with the opposite sign.
                        g += (GameControl.grav * Time.deltaTime);
                        transform.eulerAngles = new Vector3(0, 0, -pushx * 2);
                    }
                }

                // pushx only drives that tilt and decays by 10 percent per frame, so a push of 10
                // falls to about 3.5 after 10 frames.
                pushx *= .9f;
                var fallPos = transform.position;
                // g is positive downward here, so the negative amounts added by hits move the frog
                // upward until gravity cancels them.
                fallPos.y = transform.position.y - (g * Time.deltaTime);
                transform.position = fallPos;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near")
            enabled = true;
        if (GameControl.freeze == 0)
        {
            if (other.gameObject.tag == "Player")
                if (!(GameControl.py <= transform.position.y + 1.5f) && !(GameControl.rv >= .5f))
                {
                    sc.flame(transform.position.x, transform.position.y);
                    sc.sfx(4, transform.position.x, transform.position.y - 1);
                    GameControl.onenem = 1;
                    gameObject.active = false;
                }
                else
                {
                    sprite.PlayAnim(1);
                    GameControl.lifes--;
                    if (!(GameControl.px >= transform.position.x))
                    {
                        GameControl.cdir = -1;
                        pushx = 10;
                    }
                    else
                    {
                        GameControl.cdir = 1;
                        pushx = -10;
                    }

                    GameControl.contact = 1;
                }

            if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" ||
                other.gameObject.tag == "ball")
            {
                if (other.gameObject.tag == "fireball")
                {
                    if (!(GameControl.px >= transform.position.x))
                        sc.polar(transform.position.x - 1, transform.position.y + 1);
                    else
                        sc.polar(transform.position.x + 1, transform.position.y + 1);
                    var shotPos = other.gameObject.transform.position;
                    shotPos.x = GameControl.off;
                    other.gameObject.transform.position = shotPos;
                    sprite.PlayAnim(1);
                    power -= 2;
                    bspeed = 0;
                    g += -2;
                    var liftPos = transform.position;
                    liftPos.y = transform.position.y + 1;
                    transform.position = liftPos;
                    if (!(GameControl.px >= transform.position.x))
                        pushx = 10; else
                        pushx = -10;
                }
                else
                {
                    timer = Time.realtimeSinceStartup + 2;
                    sprite.PlayAnim(1);
                    power--;
                    g += -2;
                    var liftPos = transform.position;
                    liftPos.y = transform.position.y + 1;
                    transform.position = liftPos;
                    if (!(GameControl.px >= transform.position.x))
                        pushx = 10; else
                        pushx = -10;
                }

                // A ball also passes through the generic branch above, so in total it removes 5
                // power, adds -10 to g and lifts the frog 2 units. With the default power of 3,
                // one ball kills, a fireball needs two hits and fire needs three.
                if (other.gameObject.tag == "ball")
                {
                    sprite.PlayAnim(1);
                    power -= 4;
                    bspeed = 0;
                    g += -8;
                    var liftPos = transform.position;
                    liftPos.y = transform.position.y + 1;
                    transform.position = liftPos;
                    if (!(GameControl.px >= transform.position.x))
                        pushx = 15; else
                        pushx = -15;
                }

                if (power <= 0)
                {
                    sc.flame(transform.position.x, transform.position.y);
                    sc.sfx(4, transform.position.x, transform.position.y);
                    sc.goldrain(5, transform.position.x, transform.position.y);
                    gameObject.active = false;
                }

                sc.goldrain(1, transform.position.x, transform.position.y);
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            // Leaving the near trigger drops back to mode 0, so the player must come within rad
            // again to reactivate it. The sprite is not hidden here.
            mode = 0;
            sprite.StopAnim();
            enabled = false;
        }
    }
}
