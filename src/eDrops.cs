/*
 * Spawns drops from a single eDrop instance that Start creates and Update reuses. Once the player
 * comes within 25 units it shows message 8 if that message is not done yet. After that, every
 * delay seconds it moves the drop back to the spawner, but only if the drop has parked itself with
 * x below -40. It stops when the player is more than 30 units away, so between 25 and 30 units it
 * keeps its current mode.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class eDrops : MonoBehaviour
{
    private GameControl gc;
    private float timer;
    public float delay = 2f;
    public GameObject drop;
    public GameObject newdrop;
    public PackedSprite sprite;
    private int mode;

    public virtual void Start()
    {
        sprite.SetColor(GameControl.levelcol);
        newdrop =
            (GameObject) Object.Instantiate(drop, new Vector3(GameControl.off, 0, 0), Quaternion.Euler(0, 0, 0));
        enabled = false;
    }

    public virtual void Update()
    {
        if (GameControl.freeze == 0)
        {
            if (mode == 0)
            {
                if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) >= 25))
                {
                    mode = 1;
                    if (GameControl.messagedone[8] == 0 && GameControl.showmessage == 0)
                    {
                        GameControl.message = 8;
                        GameControl.showmessage = 1;
                    }
                }
            }
            else
            {
                // Both conditions are needed. A drop still falling or splashing has x above -40
                // and is left alone, and the timer spaces respawns at least delay seconds apart.
                if (!(newdrop.transform.position.x >= -40) && !(Time.realtimeSinceStartup <= timer))
                {
                    timer = Time.realtimeSinceStartup + delay;
                    newdrop.transform.position = transform.position + new Vector3(0, 0, .5f);
                }

                if (!(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) <= 30))
                {
                    mode = 0;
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
            enabled = false;
            sprite.Hide(true);
            sprite.StopAnim();
        }
    }
}
