/*
 * Rocks its object with a sine wave and plays a swish sound once per half swing. It is enabled
 * only between "near" trigger enter and exit, and the phase in sinus advances only while enabled
 * and unfrozen.
 */
using System;
using UnityEngine;

[Serializable]
public class eStripe : MonoBehaviour
{
    private RaycastHit hit;

    private GameControl gc;

    private float zrot;

    public float sinus;

    public PackedSprite sprite;

    private int swishsound;

    private SoundControl sc;

    public virtual void Start()
    {
        GameControl.sn[48] = 1;
        sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
        sprite.SetColor(GameControl.levelcol);
        enabled = false;
    }

    public virtual void Update()
    {
        if (!(GameControl.freeze == 0))
        {
            return;
        }
        sinus += Time.deltaTime;
        zrot = Mathf.Sin(sinus);
        Quaternion rotation = transform.rotation;
        // The quaternion's z component is set directly to a value between -0.5 and 0.5.
        rotation.z = zrot * 0.5f;
        transform.rotation = rotation;
        if (swishsound == 1)
        {
            if (zrot > -0.8 && zrot < 0.8)
            {
                swishsound = 0;
                sc.sfx(48, transform.position.x, transform.position.y);
            }
        }
        // Arming past ±0.9 and firing once back inside ±0.8 gives one swish after each extreme.
        // With sinus counted in seconds, that is two swishes every 2π ≈ 6.3 s.
        if (zrot < -0.9 || zrot > 0.9)
        {
            swishsound = 1;
        }
        return;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            enabled = true;
        }
        return;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "near")
        {
            enabled = false;
        }
        return;
    }
}
