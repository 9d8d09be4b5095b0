/*
 * Mirror of the left-facing turret: it watches the area to its left and enters mode 1 when the
 * player is within 25 units, strictly left of it and strictly within 10 units vertically. It
 * places its shot one unit to its left. The shot is created once from fxblast at x =
 * GameControl.off and reused every delay seconds. A "near" trigger shows and enables it, leaving
 * hides and disables it, and fire, fireball or ball triggers destroy it while the game is
 * unfrozen.
 */
using System;
using UnityEngine;

[Serializable]
public class eStoneyRight : MonoBehaviour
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
            // timer starts at 0, so the first mode 1 frame fires if the shot's x is not above off.
            // Each shot pushes the next one delay seconds later, 2 by default.
            if (Time.realtimeSinceStartup > timer && !(newshot.transform.position.x > GameControl.off))
            {
                timer = Time.realtimeSinceStartup + delay;
                // Offset -1 puts the shot just left of the enemy, 0.25 lower and 0.5 further along
                // z.
                newshot.transform.position = transform.position + new Vector3(-1f, -0.25f, 0.5f);
                sc.sfx(6, transform.position.x, transform.position.y);
            }
            // Mode 1 persists only while the distance is at most 15 and the player is at or left
            // of x and within 10 units vertically, inclusive. For example, at 20 units it falls
            // back to mode 0, then re-enters mode 1 on the next frame because 20 is under 25.
            if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) <= 15f)
            {
                if (GameControl.px <= transform.position.x)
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
            mode = 0;
        }
        else
        {
            if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) >= 25f)
            {
                return;
            }
            if (GameControl.px >= transform.position.x)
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
