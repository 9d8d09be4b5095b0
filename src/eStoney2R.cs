/*
 * Mirror of the left-facing variant: it watches and hits the area to its right and sets cdir to 1
 * on a hit. Unlike that variant, its attack sprite is never hidden or shown here; leaving the
 * "near" trigger only stops the animation and disables Update. Any fire, fireball or ball trigger
 * while unfrozen destroys it with flame, sound and a gold rain of 3.
 */
using System;
using UnityEngine;

[Serializable]
public class eStoney2R : MonoBehaviour
{
    private GameControl gc;

    private float timer;

    private int loaded = 1;

    public PackedSprite sprite;

    public PackedSprite head;

    public int mode;

    private SoundControl sc;

    public virtual void Start()
    {
        GameControl.sn[42] = 1;
        GameControl.sn[4] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        head.SetColor(GameControl.levelcol);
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
            // Mode 1 needs the player strictly right of it, within 25 units and strictly within 10
            // units vertically.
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
        else if (mode == 1)
        {
            if (Time.realtimeSinceStartup > timer)
            {
                timer = Time.realtimeSinceStartup + 2f;
                sprite.PlayAnim(0);
                loaded = 1;
                sc.sfx(42, transform.position.x, transform.position.y);
            }
            // Falling back to mode 0 happens only beyond 15 units and does not end this frame. At
            // 20 units the mode alternates every frame, and the 2-second timer keeps firing.
            if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) > 15f)
            {
                mode = 0;
            }
            // Hit box runs from 1 unit left to 13.5 right of the enemy and from 3.5 below to 2
            // above. It is live only while the animation plays and only once per attack.
            if (sprite.IsAnimating()
                && GameControl.px < transform.position.x + 13.5f
                && GameControl.px > transform.position.x - 1f
                && GameControl.py > transform.position.y - 3.5f
                && GameControl.py < transform.position.y + 2f
                && loaded == 1)
            {
                loaded = 0;
                GameControl.lifes -= 1;
                GameControl.cdir = 1;
                GameControl.contact = 1;
            }
        }
        return;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            enabled = true;
        }

        if (GameControl.freeze == 0)
        {
            if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
            {
                sc.flame(transform.position.x, transform.position.y);
                sc.sfx(4, transform.position.x, transform.position.y);
                // A fireball that hits is moved to x = GameControl.off rather than destroyed.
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
            enabled = false;
            sprite.StopAnim();
        }
        return;
    }
}
