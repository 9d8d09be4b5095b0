/*
 * Contact hazard that keeps its animation looping while the player is close. It stays disabled
 * until a "near" trigger enters, relying on Unity sending trigger events to disabled behaviours.
 * Once the player is within 25 units it starts animating, and each "Player" trigger entry arms one
 * damage check, which Update consumes. Leaving "near" resets it to idle.
 */
using System;
using UnityEngine;

[Serializable]
public class eSpitfire : MonoBehaviour
{
    private GameControl gc;

    private int mode;

    public PackedSprite sprite;

    public PackedSprite vulkan;

    public int timer;

    public int burn = 1;

    private int flip = 1;

    private SoundControl sc;

    public virtual void Start()
    {
        GameControl.sn[37] = 1;
        GameControl.sn[36] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        vulkan.SetColor(GameControl.levelcol);
        enabled = false;
        return;
    }

    public virtual void Update()
    {
        if (!(GameControl.freeze == 0))
        {
            return;
        }
        // flip starts at 1 and alternates sign, so the rest of Update runs only on every second
        // unfrozen frame.
        flip *= -1;
        if (!(flip == 1))
        {
            return;
        }
        if (!(mode == 0))
        {
            if (burn == -1)
            {
                burn = 0;
                // burn is cleared before the cooldown test, so a contact that arrives during
                // cooldown deals no damage. Truncating to int makes the cooldown end at the next
                // whole second: at 12.7 s, timer becomes 13, so 0.3 s.
                if (Time.realtimeSinceStartup > timer)
                {
                    timer = (int)(Time.realtimeSinceStartup + 1f);
                    sc.sfx(37, transform.position.x, transform.position.y);
                    GameControl.lifes -= 1;
                    GameControl.cdir = 0;
                    GameControl.contact = 1;
                }
            }
            if (!sprite.IsAnimating())
            {
                sc.sfx(36, transform.position.x, transform.position.y);
                sprite.PlayAnim(0);
            }
        }
        else
        {
            if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) < 25f)
            {
                mode = 1;
                sprite.PlayAnim(0);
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
        if (other.gameObject.tag == "Player")
        {
            burn = -1;
        }
        return;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            mode = 0;
            sprite.StopAnim();
            enabled = false;
        }
        if (other.gameObject.tag == "near")
        {
            burn = 1;
        }
        return;
    }
}
