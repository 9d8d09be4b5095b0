/*
 * Drives a ground enemy that patrols around its spawn x: Start caches the sound controller and
 * disables the script, and a trigger tagged "near" switches Update on or off. Update idles until
 * the player comes within rad, then walks back and forth between walls or the ±dist limits,
 * follows the ground by raycast, and falls under gravity. OnTriggerEnter hurts the player on
 * contact and takes damage from "fire", "fireball" and "ball" hits. Both paths share ani, pushx, g
 * and power, so trigger hits change the next frame's motion. A hit that leaves it in the hurt
 * state (ani 2) makes it deflect fireballs without taking damage.
 */
using UnityEngine;

[System.Serializable]
public class eBear : MonoBehaviour
{
    // Need angle to floor so it does not fly up cliffs
    public RaycastHit hit;
    
    GameControl gc;
    /// <summary>
    /// 0 while waiting for the player, 1 once it has been seen and the bear moves.
    /// </summary>
    private int mode; // is seeking or been slayed
    private float bspeed;
    public PackedSprite sprite;
    /// <summary>
    /// Half-width of the patrol span, measured from startx.
    /// </summary>
    public  int dist;
    /// <summary>
    /// Hit points; a hit takes 1, 2 or 6 depending on the tag.
    /// </summary>
    public  int power;
    /// <summary>
    /// Distance to the player that wakes the bear.
    /// </summary>
    public float rad;
    private int dir;
    /// <summary>
    /// 1 is walking; 2 is hurt, which slows the bear and makes it deflect fireballs until the hurt
    /// animation ends.
    /// </summary>
    int ani; // for animatino control
    private float startx;
    private int revert;
    private float zrot;
    private int isground;
    /// <summary>
    /// Downward speed, applied each frame and reset to 0 on ground; negative values from hits lift
    /// the bear.
    /// </summary>
    private float g;
    private float lastcoly;  // used for relizing falling so not pop through floors
    private int kill;
    /// <summary>
    /// Horizontal knockback speed, decayed by 0.9 each active frame.
    /// </summary>
    private float pushx;
    /// <summary>
    /// Alternates between 1 and -1 each unfrozen frame, so some checks run only every other frame.
    /// </summary>
    private int flip;
    private int shot;
    SoundControl sc ;


    /// <summary>
    /// Sets defaults; public values saved in the scene replace power and rad.
    /// </summary>
    public eBear(){
        dir = -1;
        power = 3;
        rad = 30;
        flip = 1;
    }

    // Use this for initialization
    public void  Start (){   
        // Sets the GameControl.sn entries for the sound ids this script plays (4, 76, 77, 23).
        GameControl.sn[4] = 1;
        GameControl.sn[76] = 1;
        GameControl.sn[77] = 1;
        GameControl.sn[23] = 1;
        sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
        startx = transform.position.x;
        sprite.SetColor(GameControl.levelcol);
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        // Starts disabled; OnTriggerEnter with a "near" collider turns Update on.
        enabled = false;
    }
  
    // Update is called once per frame
    public void  Update (){

        if (GameControl.freeze == 0)
        {
            // flip starts at 1, so the first frame sets it to -1 and the distance check below
            // first runs on the second frame.
            flip *= -1;
            if (mode == 0)
            {
                if (flip == 1)
                {
                    if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < rad)
                    {
                        mode = 1;
                        // Plays the alert sound 20 units from the player on the bear's side.
                        if (transform.position.x > GameControl.px) sc.sfx(76, GameControl.px + 20, GameControl.py);
                        else sc.sfx(76, GameControl.px - 20, GameControl.py);
                        sprite.PlayAnim(0);
                        ani = 1;
                    }
                }
            }
                
            else
            {

                if (ani == 2)
                {
                    // When the hurt animation ends, the bear returns to walking.
                    if (sprite.IsAnimating() == false)
                    {
                        sprite.PlayAnim(0);
                        sc.sfx(77, GameControl.px,GameControl.py);
                        ani = 1;
                    }
                    bspeed *= 0.94f; // slow while hurt
                }
                // Adds 0.15 per frame while walking; from 0 it passes 6 after 41 frames, so top
                // speed is about 6.15.
                if (ani == 1 && bspeed < 6) bspeed += 0.15f;


                if (dir == -1)
                {
                    bool hitLeft = Physics.Raycast(transform.position  + new Vector3(0, 2.5f, 0), -Vector3.right, out hit);
                    // Turns at a wall within 2 units at 2.5 above the origin, or past the left
                    // patrol limit.
                    if ((hitLeft && hit.distance < 2) || transform.position.x < (startx - dist))
                    {
                        sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
                        sprite.PlayAnim(0);
                        ani = 1;
                        bspeed = 0;
                        dir = 1;
                        // Knockback still pushing left into the turn is reversed and halved, e.g.
                        // -4 becomes 2.
                        if (pushx < -0.1f) pushx *= -.5f;
                    }
                    else
                    {
                        transform.position += new Vector3(-bspeed * Time.deltaTime, 0, 0);
                        transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);
                    }
                }
                // This is a separate if, so after a turn above the right-hand branch runs in the
                // same frame.
                if (dir == 1)
                {
                    bool hitRight = Physics.Raycast(transform.position + new Vector3(0, 2.5f, 0), Vector3.right, out hit);
                    if ((hitRight && hit.distance < 2) || transform.position.x > (startx + dist))
                    {
                        shot = -1;
                        sprite.transform.localScale = new Vector3(-sprite.transform.localScale.x, sprite.transform.localScale.y, sprite.transform.localScale.z);
                        sprite.PlayAnim(0);
                        ani = 1;
                        dir = -1;
                        bspeed = 0;
                        if (pushx > 0.1f) pushx *= -.5f;
                    }
                    else
                    {
                        transform.position += new Vector3(bspeed * Time.deltaTime, 0, 0);
                        transform.position += new Vector3(pushx * Time.deltaTime, 0, 0);                        
                    }
                }

                // move down
 
                bool hitGround = Physics.Raycast(transform.position + new Vector3(0, 3, 0), Vector3.down, out hit);
                // The ray starts 3 above the origin, so a hit within 3.5 means ground at most 0.5
                // below the bear.
                if (hitGround && hit.distance < 3.5f)
                {
                    // A landing sound plays only when the fall speed was above 2.
                    if (g > 2) sc.sfx(77, transform.position.x, transform.position.y);
                    isground = 1;
                    // Moves zrot a tenth of the way toward the negated w of the rotation from
                    // straight down to the surface normal.
                    zrot -= (zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10;
                    g = 0;
                    // Eases the bear a tenth of the gap each frame toward 0.25 below the hit
                    // point.
                    transform.position -= new Vector3(0, (transform.position.y - (hit.point.y - .25f)) / 10, 0);
                    Quaternion rot = sprite.transform.rotation;
                    // Writes half of zrot straight into the quaternion's raw z component.
                    rot.z = zrot*0.5f;
                    sprite.transform.rotation = rot;
                }
                else
                {
                    // A lastcoly of 0 counts as unset, so no clamp is applied.
                    if (lastcoly != 0)
                    {
                        if (transform.position.y < lastcoly) {
                            transform.position = new Vector3(transform.position.x, lastcoly, transform.position.z); // stop falling thru floors
                        }
                    }
                    // A ground hit out of range is stored, so if the bear later sinks below that
                    // height it is snapped back up.
                    if (hitGround) lastcoly = hit.point.y;

                    isground = 0;
                    g += GameControl.grav * Time.deltaTime;
                    // While airborne the body tilts by speed and knockback, e.g. bspeed 6 and
                    // pushx 2 give 10 degrees.
                    transform.eulerAngles = new Vector3(0, 0, bspeed * 2 - pushx);
                }
                if (flip != 1)
                {
                    // Every other frame; the first nonzero value from sc.into starts a counter
                    // that deactivates the bear once it reaches 20.
                    if (kill == 0) kill = sc.into( transform.position.x,transform.position.y );
                    else
                    {
                        kill += 1;
                        if (kill >= 20) gameObject.active = false;
                    }
                }
                
                // A knockback of 15 falls to about 1.5 after 22 frames.
                pushx *= 0.9f;

                transform.position -= new Vector3(0, g * Time.deltaTime, 0);


            }

        }

    }
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            // Entering the "near" zone starts Update and the walk animation.
            enabled = true;
            sprite.PlayAnim(0);
            ani = 1;
        }

        if (GameControl.freeze == 0)
        {                     
            if (other.gameObject.tag == "Player")
            {
                // Touching the player moves the bear into the hurt state, so it slows and deflects
                // fireballs for a while.
                if (ani == 1)
                {
                    sprite.PlayAnim(1);
                    ani = 2;
                }     


                GameControl.lifes-=1;
                sc.sfx(23, GameControl.px,GameControl.py);
                // Pushes the bear away from the player: a player on the left gives pushx 15,
                // moving the bear right.
                if (GameControl.px < transform.position.x)
                {
                    GameControl.cdir = -2;
                    pushx = 15;
                }
                else            
                {
                    GameControl.cdir = 2;
                    pushx = -15;
                }
                GameControl.contact = 1;
            }
            
         
            // A fireball that reaches a hurt bear is moved to x = GameControl.off and does no
            // damage.
            if (ani == 2 && other.gameObject.tag == "fireball")
            {                              
                sc.polar(transform.position.x,transform.position.y);
                other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);          
            }
   
            // Damage applies only when not hurt, so hits during the hurt animation are ignored.
            if (ani != 2)
                if (other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball")
                {
                    if (other.gameObject.tag == "fireball")
                    {
                        if (GameControl.px < transform.position.x) sc.polar(transform.position.x + 1, transform.position.y);
                        else sc.polar(transform.position.x - 1, transform.position.y);
                        other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
                        if (ani == 1)
                        {
                            sprite.PlayAnim(2);
                            ani = 2;
                        }
                        power -= 2;
                        // Subtracting from g gives an upward kick; a grounded bear is also lifted
                        // 1 unit.
                        g += -3;
                        if (isground != 0) transform.position += new Vector3(0, 1, 0);
                       

                        if (GameControl.px < transform.position.x) pushx = 5;
                        else pushx = - 5;
                    }
                    else
                    {
                        if (ani == 1)
                        {
                            sprite.PlayAnim(2);
                            ani = 2;
                        }
                        power -= 1;
                        g += -3;                        
                        if (isground != 0) transform.position += new Vector3(0, 1, 0);
                        if (GameControl.px < transform.position.x) pushx = 5;
                        else pushx = - 5;
                    }

                    // A ball first takes the generic branch above (power -1, g -3) and then this
                    // one, for 6 power and a g of -11 in total.
                    if (other.gameObject.tag == "ball")
                    {
                        sprite.PlayAnim(1);
                        power -= 5;
                        bspeed = 0;
                        g += -8;                        
                        transform.position += new Vector3(0, 1, 0);
                        if (GameControl.px < transform.position.x) pushx = 5;
                        else pushx = - 5;
                    }

                    // With the default power 3, a bear dies from one ball, two fireballs or three
                    // fire hits.
                    if (power <= 0)
                    {
                        sc.flame(transform.position.x,transform.position.y);
                        sc.sfx(04, transform.position.x,transform.position.y);
                        sc.goldrain(8, transform.position.x, transform.position.y);
                        gameObject.active = false;                        
                    }
                    else sc.sfx(23, GameControl.px, GameControl.py);

                    // Runs on every damaging hit, including the one that deactivates the bear.
                    sc.goldrain(1, transform.position.x, transform.position.y);
                }
        }

    }

    void OnTriggerExit(Collider other) 
    {
        // Leaving the "near" zone resets the bear to waiting and stops Update until it comes back.
        if (other.gameObject.tag == "near")
        {
            sprite.StopAnim();
            ani = 1;
            mode = 0; // reset seek
            enabled = false;
        }
    }
}
