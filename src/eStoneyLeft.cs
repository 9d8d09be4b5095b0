/*
 * Turret that places a single reusable shot to its right while the player stands on that side.
 * Start creates the shot from fxblast at x = GameControl.off. In mode 1, Update moves it to the
 * muzzle every delay seconds, but only while its x is not above off. The enemy wakes on a "near"
 * trigger and enters mode 1 when the player is within 25 units, right of it and within 10 units
 * vertically. It dies to fire, fireball or ball triggers.
 */
using System;
using UnityEngine;

[Serializable]
public class eStoneyLeft : MonoBehaviour
{
    private GameControl gc;

    private float timer;

    public GameObject fxblast;

    public int mode;

    public float delay = 2f;

    public PackedSprite sprite;

    public GameObject newshot;

    private SoundControl sc;

    public virtual void Start()
    {
        GameControl.sn[6] = 1;
        GameControl.sn[4] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        // Only one shot object exists per enemy, and nothing here destroys it, so it serves every
        // attack.
        newshot = (GameObject)UnityEngine.Object.Instantiate(fxblast, new Vector3(GameControl.off, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
        sprite.SetColor(GameControl.levelcol);
        enabled = false;
    }

    public virtual void Update()
    {
        if (!(GameControl.freeze == 0))
        {
            return;
        }
        if (!(mode == 0))
        {
            if (!(mode == 1))
            {
                return;
            }
            // A new shot is placed only when the timer has run out and the shot's x is at or below
            // off. While its x is past off, the turret waits even if the timer has expired.
            if (Time.realtimeSinceStartup > timer && !(newshot.transform.position.x > GameControl.off))
            {
                timer = Time.realtimeSinceStartup + delay;
                newshot.transform.position = transform.position + new Vector3(1f, -0.25f, 0.5f);
                sc.sfx(6, transform.position.x, transform.position.y);
            }
            // Staying in mode 1 uses different limits than entering it: 15 units instead of 25,
            // with px equal to x and exactly 10 units vertically still counting.
            if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) <= 15f)
            {
                if (GameControl.px >= transform.position.x)
                {
                    if (GameControl.py >= transform.position.y - 10.0)
                    {
                        if (GameControl.py <= transform.position.y + 10.0)
                        {
                            return;
                        }
                    }
                }
            }
            // Any failed condition above ends here in mode 0; a shot already placed is left where
            // it is.
            mode = 0;
        }
        else
        {
            if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) >= 25f)
            {
                return;
            }
            if (GameControl.px <= transform.position.x)
            {
                return;
            }
            if (GameControl.py <= transform.position.y - 10.0)
            {
                return;
            }
            if (GameControl.py >= transform.position.y + 10.0)
            {
                return;
            }
            mode = 1;
        }
        return;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            sprite.Hide(false);
            enabled = true;
        }

        if (GameControl.freeze == 0)
        {
            if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
            {
                sc.flame(transform.position.x, transform.position.y);
                sc.sfx(4, transform.position.x, transform.position.y);
                if (other.gameObject.tag == "fireball")
                {
                    Vector3 position = other.gameObject.transform.position;
                    position.x = GameControl.off;
                    other.gameObject.transform.position = position;
                }
                sc.goldrain(3, transform.position.x, transform.position.y);
                gameObject.active = false;
            }
        }
        return;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            sprite.Hide(true);
            enabled = false;
        }
        return;
    }
}
