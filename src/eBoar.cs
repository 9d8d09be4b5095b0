/*
 * Drives a charging ground enemy that patrols around its spawn x, grunting when it turns. Start
 * caches the sound controller and disables the script, and "near" triggers switch Update on or
 * off. Once the player is within rad, Update speeds it toward the current side until a wall or the
 * ±dist limit turns it. It then follows the ground by raycast and applies gravity, and pushx from
 * hits decays each frame. OnTriggerEnter lets a player landing from above kill it outright. Any
 * other player contact costs a life and knocks the boar back. "fire", "fireball" and "ball" hits
 * drain power until it bursts.
 */
using UnityEngine;

[System.Serializable]
public class eBoar : MonoBehaviour
{
    // Need angle to floor so it does not fly up cliffs
    public RaycastHit hit;
    
    GameControl gc;
    /// <summary>
    /// 0 while waiting for the player, 1 once it charges.
    /// </summary>
    private int mode; // is seeking or been slayed
    private float bspeed;
    /// <summary>
    /// Distance to the player that starts the charge.
    /// </summary>
    public float rad;
    private int dir;
    public PackedSprite sprite;
    /// <summary>
    /// Half-width of the patrol span, measured from startx.
    /// </summary>
    public  int dist;
    public  int power;
    private float startx;
    private int revert;
    private float zrot;
    private float lastcoly;  // used for relizing falling so not pop through floors
    private int kill;
    /// <summary>
    /// Set to 5 on ground and lowered by 1 each airborne frame, so negative values mean several
    /// frames without ground.
    /// </summary>
    private int isground;
    private float g;
    /// <summary>
    /// Real-time moment before which no new turn grunt plays.
    /// </summary>
    private float lastgrunz;  // for grunting

    /// <summary>
    /// Horizontal knockback speed, decayed by 0.9 each active frame.
    /// </summary>
    private float pushx;

    /// <summary>
    /// Cleared after the first alert and never set again, so the alert squeal plays once per
    /// object.
    /// </summary>
    private int quieck; // sound plays only once
    /// <summary>
    /// Alternates between 1 and -1 each unfrozen frame; the kill counter advances only on frames
    /// where it is 1.
    /// </summary>
    private int flip;
    private int shot;
    SoundControl sc ;


    /// <summary>
    /// Sets defaults; public values saved in the scene replace rad and power.
    /// </summary>
    public eBoar(){
        rad = 50f;
        dir = -1;
        power = 3;
        quieck = 1;
        flip = 1;

    }
    // Use this for initialization
    public void  Start (){   
        // Sets the GameControl.sn entries for the sound ids this script plays (83, 82, 77, 4, 17).
        GameControl.sn[83] = 1;        
        GameControl.sn[82] = 1;
        GameControl.sn[77] = 1;
        GameControl.sn[4] = 1;
        GameControl.sn[17] = 1;
        sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
        
        startx = transform.position.x;

        sprite.SetColor(GameControl.levelcol);

        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        // Starts disabled; a "near" trigger enables it.
        enabled = false;
    }
  
    // Update is called once per frame
    public void  Update (){
        if (GameControl.freeze == 0)
        {
            flip *= -1;

            if (mode == 0)
            {
                // Unlike the bear, the distance check runs every frame.
                if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < rad)
                {
                    if (quieck == 1)
                    {
                        quieck = 0;
                        // The squeal plays 28 units from the player on the boar's side and 8 units
                        // up.
                        if (transform.position.x > GameControl.px) sc.sfx(83, GameControl.px + 28, GameControl.py + 8);
                        else sc.sfx(83, GameControl.px - 28, GameControl.py + 8);
                    }
                    mode = 1;
                }
            }
            else
            {


                // Speeds up by 0.2 per frame; from 0 it passes 7 after 36 frames, so top speed is
                // about 7.2.
                if (bspeed < 7)  bspeed += 0.2f;

                if (sprite.IsAnimating() == false) sprite.PlayAnim(0);


                if (dir == -1)
                {
                    bool hitLeft = Physics.Raycast(transform.position + new Vector3(0, 2, 0), -Vector3.right, out hit);
                    // Turns at a wall within 2.5 units at 2 above the origin, or past the left
                    // patrol limit.
                    if ((hitLeft && hit.distance < 2.5f) || transform.position.x < (startx - dist))
                    {
                        
                        if (dir == -1)
                        {
                            // Limits turn grunts to one every 4 real seconds, so frequent turns
                            // stay quiet.
                            if (Time.realtimeSinceStartup > lastgrunz)
                            {
                                lastgrunz = Time.realtimeSinceStartup + 4;
                                // Random.Range over integers excludes the upper bound, so values 1
                                // to 9 give sound 82 with a chance of 4 in 9.
                                if (Random.Range(1, 10) < 5)
                                    sc.sfx(82, transform.position.x, transform.position.y);
                                else
                                    sc.sfx(83, transform.position.x, transform.position.y);
                            }
                            
                            // Sets the x scale to -1 outright, so the facing is fixed for moving
                            // right instead of toggled.
                            sprite.transform.localScale = new Vector3(-1, sprite.transform.localScale.y, sprite.transform.localScale.z);
                            sprite.PlayAnim(0);
                           
                            bspeed = 0;
                            dir = 1;
                        }                        
                        // Knockback still pushing left into the turn is reversed and halved.
                        if (pushx < -0.1f) pushx *= -.5f;
                    }
                    else
                    {


                        // Speed decays only once isground is below zero, which takes six straight
                        // frames without ground.
                        if (isground < 0) bspeed *= 0.95f;

                        if (dir == -1)
                        {
                            transform.position += new Vector3(-bspeed * Time.deltaTime, 0, 0);
                            transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                        }                            
                    }
                }
                // This is a separate if, so a turn above lets the right-hand branch run in the
                // same frame.
                if (dir == 1)
                {
                    bool hitRight = Physics.Raycast(transform.position + new Vector3(0, 2, 0), Vector3.right, out hit);
                    if ((hitRight && hit.distance < 2.5f) || transform.position.x > (startx + dist))
                    {
                        if (dir == 1)
                        {
                            if (Time.realtimeSinceStartup > lastgrunz)
                            {
                                lastgrunz = Time.realtimeSinceStartup + 4;
                                if (Random.Range(1, 10) < 5)
                                    sc.sfx(82, transform.position.x, transform.position.y);
                                else
                                    sc.sfx(83, transform.position.x, transform.position.y);
                            }
                            shot = -1;
                            // A scale of 1 faces left, the reverse of the left branch.
                            sprite.transform.localScale = new Vector3(1, sprite.transform.localScale.y, sprite.transform.localScale.z);
                            sprite.PlayAnim(0);
                            dir = -1;
                            bspeed = 0;
                        }
                        if (pushx > 0.1f) pushx *= -.5f;
                    }
                    else
                    {
                        if (isground < 0) bspeed *= 0.95f;
                        if (dir == 1)
                        {
                            transform.position += new Vector3(bspeed * Time.deltaTime, 0, 0);
                            transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                        }
                    }
                }

                // move down
                bool hitGround = Physics.Raycast(transform.position + new Vector3(0, 1.5f, 0), Vector3.down, out hit);
                // The ray starts 1.5 above the origin, so a hit within 3.5 means ground at most 2
                // below.
                if (hitGround && hit.distance < 3.5f)
                {
                    // A landing sound plays only when the fall speed was above 7.
                    if (g > 7) sc.sfx(77,transform.position.x,transform.position.y-1);
                    isground = 5;
                    // Moves zrot a tenth of the way toward the negated w of the rotation from
                    // straight down to the surface normal.
                    zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10;
                    g = 0;
                    // Eases a fifth of the gap each frame toward 1.5 above the hit point.
                    transform.position -= new Vector3(0, (transform.position.y - (hit.point.y + 1.5f)) / 5, 0);
                    Quaternion rot = sprite.transform.rotation;
                    // Writes zrot straight into the quaternion's raw z component.
                    rot.z = zrot;
                    sprite.transform.rotation = rot;
                }
                else
                {
                    isground-=1;
                    g += GameControl.grav * Time.deltaTime;
                    // Tilts only in a fast fall; bspeed 7 and pushx 2 give 8 degrees.
                    if (g > 5) transform.eulerAngles = new Vector3(0, 0, bspeed * 2 - pushx * 3);
                }

                    if (flip == 1)
                    {
                        // On flip frames, the first nonzero value from sc.into starts a counter
                        // that deactivates the boar once it reaches 20.
                        if (kill == 0) kill = sc.into( transform.position.x,transform.position.y);
                        else
                        {
                            kill += 1;
                            if (kill >= 20) gameObject.active = false;
                        }
                    }
                              
                transform.position -= new Vector3(0, g * Time.deltaTime, 0);
                // A knockback of 20 falls to about 2 after 22 frames.
                pushx *= 0.9f;
                
            }

        }

    }

    public void OnTriggerEnter(Collider other)
    {
        // Only enables Update; the animation restarts there because IsAnimating turns false.
        if (other.gameObject.tag == "near") enabled = true;

        if (GameControl.freeze == 0)
        {                     
            if (other.gameObject.tag == "Player")
            {                
                // A player more than 2.5 above the origin with GameControl.rv under 0.5 kills the
                // boar, and the return skips the damage checks below.
                if (GameControl.py > transform.position.y + 2.5f && GameControl.rv < 0.5f)
                {
                    sc.flame(transform.position.x,transform.position.y);
                    sc.sfx(04, transform.position.x,transform.position.y-1);
                    GameControl.onenem = 1;
                    gameObject.active = false;
                    return;
                }
                else
                {
                    bspeed = 0;
                    GameControl.lifes-=1;
                    sc.sfx(17, transform.position.x,transform.position.y);
                    // Uses the collider's x rather than GameControl.px; pushx of ±20 throws the
                    // boar away from the player.
                    if (other.gameObject.transform.position.x < transform.position.x)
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
            
                // Unlike the bear, there is no hurt state, so every hit lands.
                if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
                {
                        

                        if (other.gameObject.tag == "fireball")
                        {
                            if (GameControl.px < transform.position.x) sc.polar(transform.position.x + 1, transform.position.y);
                            else sc.polar(transform.position.x -  1, transform.position.y);
                            other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
                            sprite.PlayAnim(0);
                            power -= 2;
                            bspeed = 0;
                            // Subtracting from g gives an upward kick, along with a 1-unit lift.
                            g += -5;                            
                            transform.position += new Vector3(0, 1, 0);
                            if (GameControl.px < transform.position.x) pushx = 20;
                            else pushx = -20;
                        }
                        else
                        {
                            sprite.PlayAnim(0);
                            power -= 1;                            
                            bspeed = 0;
                            g += -5;
                            if (GameControl.px < transform.position.x) pushx = 10;
                            else pushx = -10;
                        }

                        // A ball first takes the generic branch (power -1, g -5) and then this
                        // one, for 5 power and a g of -13 in total; its pushx of ±15 replaces the
                        // ±10.
                        if (other.gameObject.tag == "ball")
                        {
                            sprite.PlayAnim(0);
                            power -= 4;
                            bspeed = 0;
                            g += -8;                            
                            transform.position += new Vector3(0, 1, 0);
                            if (GameControl.px < transform.position.x) pushx = 15;
                            else pushx = -15;
                        }

                        // With the default power 3, a boar dies from one ball, two fireballs or
                        // three fire hits.
                        if (power <= 0)
                        {
                            sc.flame(transform.position.x, transform.position.y);
                            sc.sfx(04, transform.position.x, transform.position.y);
                            sc.goldrain(3, transform.position.x, transform.position.y);
                            gameObject.active = false;
                        }
                        else sc.sfx(17, transform.position.x, transform.position.y);

                        // Runs on every hit, including the one that deactivates the boar.
                        sc.goldrain(1, transform.position.x, transform.position.y);
                    
                }
            

        }

    }

    void OnTriggerExit(Collider other) 
    {
        if (other.gameObject.tag == "near")
        {
            sprite.StopAnim();
            // quieck is not reset, so a later alert plays without the squeal.
            mode = 0; // reset seek
            enabled = false;
        }
    }
}
