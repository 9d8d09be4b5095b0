/*
 * Stationary enemy that attacks the area to its left with an animation and is destroyed by fire,
 * fireball or ball triggers. It is hidden and disabled until a "near" trigger enables it. Update
 * switches from mode 0 to 1 when the player is within 25 units, left of it and within 10 units
 * vertically. In mode 1 it replays the attack every 2 seconds and deals damage at most once per
 * attack. Leaving "near" hides and disables it but keeps mode.
 */
using System;
using UnityEngine;

[Serializable]
public class eStoney2L : MonoBehaviour
{
    private GameControl gc;

    private float timer;

    private int loaded = 1;

    public PackedSprite head;

    public PackedSprite sprite;

    public int mode;

    private SoundControl sc;

    public virtual void Start()
    {
        GameControl.sn[4] = 1;
        GameControl.sn[42] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        head.SetColor(GameControl.levelcol);
        sprite.Hide(true);
        enabled = false;
    }

    public virtual void Update()
    {
        if (!(GameControl.freeze == 0))
        {
            return;
        }
        if (mode == 0)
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
        else if (mode == 1)
        {
            // timer starts at 0, so the first frame in mode 1 attacks at once; loaded is re-armed
            // with each attack.
            if (Time.realtimeSinceStartup > timer)
            {
                timer = Time.realtimeSinceStartup + 2f;
                sprite.PlayAnim(0);
                loaded = 1;
                sc.sfx(42, transform.position.x, transform.position.y);
            }
            // Mode 1 ends only beyond 15 units, ignores the side, and the rest of this frame still
            // runs. Between 15 and 25 units on the left, the mode flips every frame while attacks
            // still follow the timer.
            if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) > 15f)
            {
                mode = 0;
            }
            // Hit box spans from 13.5 units left to 1 unit right, and from 3.5 below to 2 above.
            // Clearing loaded limits damage to one hit per attack.
            if (sprite.IsAnimating()
                && GameControl.px > transform.position.x - 13.5f
                && GameControl.px < transform.position.x + 1f
                && GameControl.py > transform.position.y - 3.5f
                && GameControl.py < transform.position.y + 2f
                && loaded == 1)
            {
                loaded = 0;
                GameControl.lifes -= 1;
                GameControl.cdir = -1;
                GameControl.contact = 1;
            }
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
            sprite.StopAnim();
            enabled = false;
        }
        return;
    }
}
