/*
 * Drives one falling drop that an eDrops spawner places and reuses. It stays hidden and disabled
 * until a "near" trigger wakes it, then falls with its own acceleration. When it reaches ground or
 * the player it plays a splash or hit animation, then parks itself at x = GameControl.off. mode 0
 * is falling and mode 1 is splashing. Leaving the "near" trigger resets both, hides the sprite and
 * disables the script. Hitting the player costs a life and pushes the player away through
 * GameControl.cdir and GameControl.contact.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class eDrop : MonoBehaviour
{
    private GameControl gc;
    private float g;
    private float wait;
    private int mode;
    private RaycastHit hit;
    private float lastcoly;
    public PackedSprite sprite;
    private int flip = 1;
    private float big;
    private SoundControl sc;

    public virtual void Start()
    {
        sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        // Sets the GameControl.sn entries whose indices match the two sfx ids played here: 33 on
        // landing and 40 on hitting the player.
        GameControl.sn[33] = 1;
        GameControl.sn[40] = 1;
        big = UnityEngine.Random.Range(20, 40) * .025f;
        g = 0;
        wait = Time.realtimeSinceStartup + 5;
        var pos = transform.position;
        // Starts parked at GameControl.off. eDrops treats a drop with x below -40 as free and
        // moves it back to the spawner.
        pos.x = GameControl.off;
        transform.position = pos;
        sprite.RevertToStatic();
        sprite.Hide(true);
        enabled = false;
    }

    public virtual void Update()
    {
        if (GameControl.freeze == 0)
        {
            if (mode == 0)
            {
                // g is a signed vertical speed that grows more negative by 10 units per second.
                // After 0.5 s of falling the drop moves down 5 units per second.
                g -= (10 * Time.deltaTime);
                var fallPos = transform.position;
                fallPos.y = transform.position.y + (g * Time.deltaTime);
                transform.position = fallPos;
                if (flip == 1)
                {
                    // The ray starts 2 units above the drop, so a hit closer than 2 means the
                    // surface is at or above the drop's own position.
                    if (Physics.Raycast(transform.position + new Vector3(0, 2, 0), Vector3.down, out hit))
                    {
                        if (!(hit.distance >= 2))
                        {
                            mode = 1;
                            var groundPos = transform.position;
                            // Snaps to 0.25 below the surface point before the splash animation
                            // starts.
                            groundPos.y = hit.point.y - .25f;
                            transform.position = groundPos;
                            sprite.PlayAnim(0);
                            sc.sfx(33, transform.position.x, transform.position.y);
                            SoundControl.sx = transform.position.x;
                            SoundControl.sy = transform.position.y;
                        }
                        // This check runs only when the ray hit something, and it aims 1 unit
                        // below the player's position. It also sets mode 1, so it can fire once
                        // per fall.
                        if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py - 1, 0)) >= 2) && GameControl.dead == 0)
                        {
                            sc.sfx(40, transform.position.x, transform.position.y);
                            sprite.PlayAnim(1);
                            mode = 1;
                            GameControl.lifes--;
                            if (!(GameControl.px >= transform.position.x))
                                GameControl.cdir = -1; else
                                GameControl.cdir = 1;
                            GameControl.contact = 1;
                            g = 0;
                        }
                    }
                    else
                    {
                        if (lastcoly != 0)
                        {
                            if (!(transform.position.y >= lastcoly))
                            {
                                var landPos = transform.position;
                                landPos.y = lastcoly;
                                transform.position = landPos;
                                mode = 1;
                                sprite.PlayAnim(0);
                                sc.sfx(33, transform.position.x, transform.position.y);
                                SoundControl.sx = transform.position.x;
                                SoundControl.sy = transform.position.y;
                            }
                        }

                        lastcoly = hit.point.y;
                    }
                }
            }
            else
            {
                // Once the splash or hit animation ends the drop parks at GameControl.off, which
                // lets the spawner reuse it.
                if (!sprite.IsAnimating())
                {
                    var offPos = transform.position;
                    offPos.x = GameControl.off;
                    transform.position = offPos;
                }
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            sprite.Hide(false);
            enabled = true;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            sprite.RevertToStatic();
            mode = 0;
            g = 0;
            wait = Time.realtimeSinceStartup + 5;
            sprite.Hide(true);
            enabled = false;
        }
    }
}
