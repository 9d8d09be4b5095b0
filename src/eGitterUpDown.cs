/*
 * Bobs a hazard's sprite up and down on a sine wave around its starting height once the player
 * comes within 30 units, and damages a player who touches it. Update stays disabled until a "near"
 * trigger enables it, and is disabled again when that trigger leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class eGitterUpDown : MonoBehaviour
{
    private RaycastHit hit;
    private GameControl gc;
    private int mode;
    private float sinus;
    private float starty;
    public float speedy = 1;
    public float rad = 3;
    public PackedSprite sprite;

    public void Start()
    {     
        // Centre of the bob; only the sprite moves, never the root.
        starty = transform.position.y;
        sprite.SetColor(GameControl.levelcol);
        enabled = false;
    }

    public void Update()
    {
        if (GameControl.freeze == 0)
        {
            if (mode == 0)
            {
                if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 30)
                {
                    mode = 1;
                }
            }
            else
            {
                // Phase advances speedy radians per second, so with speedy 1 a full cycle takes
                // about 6.28 s, and rad 3 swings 3 units each way.
                sinus += Time.deltaTime * speedy;
                sprite.transform.position = new Vector3(sprite.transform.position.x, starty + Mathf.Sin(sinus) * rad, sprite.transform.position.z);
            }
        }   
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near") enabled = true;
        if (GameControl.freeze == 0)
        {
            if(other.gameObject.tag == "Player")
            {
                GameControl.lifes--;
                // cdir is -3 or 3 by player side. Message 6 is requested only while messagedone[6]
                // is 0 and no message is showing.
                if (GameControl.px < transform.position.x) GameControl.cdir = -3;
                else GameControl.cdir = 3;
                GameControl.contact = 1;
                if (GameControl.messagedone[6] == 0 && GameControl.showmessage == 0)
                {
                    GameControl.message = 6;
                    GameControl.showmessage = 1;
                }
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near") enabled = false;
    }
}
