/*
 * Plays the game's music and positional sound effects, and hands out pooled effect objects. Awake
 * builds the table of clip resource names, clones six audio-source objects and starts the looping
 * music on this object's own AudioSource. The first LateUpdate loads only the clips that
 * GameControl.sn flags, and every LateUpdate moves the sources along with the camera. sfx sends
 * each in-range sound to the next of five sources in turn. The effect methods pre-instantiate
 * fixed pools parked at GameControl.off and reuse whichever member sits at or below an x
 * threshold. Every loop in the class uses the single field i as its counter.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SoundControl : MonoBehaviour
{
    [NonSerialized]
    public static GameControl gc;
    /// <summary>
    /// Clips indexed by sound id. A slot stays empty unless the first LateUpdate loaded it, and sfx
    /// skips ids whose slot is empty.
    /// </summary>
    public AudioClip[] audios;
    public GameObject source;
    /// <summary>
    /// Clone of source that plays the game-over and win music. LateUpdate pins its x to the camera.
    /// </summary>
    public GameObject source0;
    /// <summary>
    /// source1 to source5 take turns playing effects from sfx, and each is moved to the sound's
    /// position before it plays.
    /// </summary>
    public GameObject source1;
    public GameObject source2;
    public GameObject source3;
    public GameObject source4;
    public GameObject source5;
    public GameObject gold;
    public GameObject[] newgold;
    public GameObject flamm;
    public GameObject[] newflamm;
    public GameObject fxpolar;
    public GameObject[] newpolar;
    public GameObject firebl;
    public GameObject[] newfirebl;
    public GameObject firebr;
    public GameObject[] newfirebr;
    public GameObject magma;
    public GameObject[] newmagma;
    public GameObject batfireobj;
    public GameObject[] newbatfire;
    public GameObject cocoL;
    public GameObject[] newcocoL;
    public GameObject cocoR;
    public GameObject[] newcocoR;
    public GameObject watersplash;
    public GameObject[] newwaterfx;
    public GameObject smokefx;
    public GameObject[] newsmokefx;
    public GameObject fxrebirth;
    public GameObject newfxrebirth;
    public GameObject fxball;
    public GameObject[] newfxball;
    /// <summary>
    /// Resource names for the clips. Each name begins with its own index, so sound id k loads
    /// soundfiles[k].
    /// </summary>
    public string[] soundfiles;
    public AudioClip[] music;
    /// <summary>
    /// Fade factor for the music. musicfade lowers it and nothing in this class raises it again.
    /// </summary>
    private float mfade = 1f;
    /// <summary>
    /// Loop counter shared by every method here, so calling one of them from inside another's loop
    /// would overwrite the outer count.
    /// </summary>
    private int i;
    [NonSerialized]
    public static int n;
    private float gx;
    private float gy;
    [NonSerialized]
    public static RaycastHit hit;
    [NonSerialized]
    public static int plays;
    [NonSerialized]
    public static float sx;
    [NonSerialized]
    public static float sy;
    /// <summary>
    /// Camera x at the end of the previous LateUpdate, from which cmove measures the camera's
    /// shift.
    /// </summary>
    public float lastcx;
    public float cmove;
    private float bonvol = 1f;
    private float bonpause;
    /// <summary>
    /// Round-robin cursor over source1 to source5. It starts at 0, so the first sound goes to
    /// source1.
    /// </summary>
    private int so;
    private int flip = 1;
    /// <summary>
    /// Stays 1 until the first LateUpdate has run the clip-loading pass.
    /// </summary>
    private int soundlist = 1;

    /// <summary>
    /// Sets the music to a quarter of the global loudness, so loudness 0.8 gives volume 0.2.
    /// </summary>
    public virtual void musicvol()
    {
        audio.volume = GameControl.loudness * 0.25f;
    }

    /// <summary>
    /// Each call cuts the fade by a tenth and reapplies it. Three calls leave mfade at 0.729, so
    /// loudness 1 then plays at about 0.18; called every frame this gives an exponential fade-out.
    /// </summary>
    public virtual void musicfade()
    {
        mfade *= 0.9f;
        audio.volume = (GameControl.loudness * 0.25f) * mfade;
    }

    public virtual void Awake()
    {
        // Fills the name table before any clip loads. LateUpdate indexes it with the same ids as
        // GameControl.sn and audios, and it holds entries 0 to 90.
        soundfiles = new string[] {
            "0pickcrystal", 
            "1intowater", 
            "2stonecrash", 
            "3sink", 
            "4explode", 
            "5rockbuild", 
            "6demon", 
            "7einschlag", 
            "8batflap", 
            "9jumper", 
            "10spawn", 
            "11goldbug", 
            "12kokobump", 
            "13monkey", 
            "14yello", 
            "15cockjump", 
            "16gold", 
            "17pigattack", 
            "18frog", 
            "19beeattack", 
            "20batspit", 
            "21beestich", 
            "22ant", 
            "23bear", 
            "24fish", 
            "25fishjump", 
            "26glas", 
            "27spider", 
            "28fireballimpact", 
            "29vult", 
            "30anubis", 
            "31mummy", 
            "32vulcan", 
            "33drop", 
            "34scorp", 
            "35turtle", 
            "36fireloop", 
            "37burn", 
            "38geier", 
            "39ghost", 
            "40schmatz", 
            "41slug", 
            "42elektro", 
            "43truhe", 
            "44sack", 
            "45ishit", 
            "46stonebumpy", 
            "47woodcrack", 
            "48swish", 
            "49elevator", 
            "50pup", 
            "51rebirth", 
            "52rainbow", 
            "53makebubble", 
            "54bubbleplopp", 
            "55bonuspickup", 
            "56ball", 
            "57buttonFX", 
            "58makesnow", 
            "59buzzer", 
            "60tot", 
            "61coins", 
            "62buttonback", 
            "63scream", 
            "64ping", 
            "65press", 
            "66startha", 
            "67gargo", 
            "68gargo1", 
            "69dooropen", 
            "70monkshort", 
            "71keule", 
            "72rollstone", 
            "73ghostappear", 
            "74fishattack", 
            "75sinkinplat", 
            "76bearfirst", 
            "77beartap", 
            "78bugoutof", 
            "79batstart", 
            "80monkeystart", 
            "81monkeyspin", 
            "82piggrunz", 
            "83pigstart", 
            "84stoneball", 
            "85picks", 
            "86land", 
            "87woodbreak", 
            "88lavabubbling", 
            "89wind", 
            "90pholondies"
        };
        // source0 starts at x -50 and the five effect sources at the origin, all at z -2.
        // LateUpdate then carries them with the camera.
        source0 = (GameObject)Instantiate(source, new Vector3(-50, 0, -2), Quaternion.Euler(0, 0, 0));
        source1 = (GameObject)Instantiate(source, new Vector3(0, 0, -2), Quaternion.Euler(0, 0, 0));
        source2 = (GameObject)Instantiate(source, new Vector3(0, 0, -2), Quaternion.Euler(0, 0, 0));
        source3 = (GameObject)Instantiate(source, new Vector3(0, 0, -2), Quaternion.Euler(0, 0, 0));
        source4 = (GameObject)Instantiate(source, new Vector3(0, 0, -2), Quaternion.Euler(0, 0, 0));
        source5 = (GameObject)Instantiate(source, new Vector3(0, 0, -2), Quaternion.Euler(0, 0, 0));
        {
            // This object, which plays the music, is moved to z -13 and x -50.
            Vector3 pos = transform.position;
            pos.z = -13;
            transform.position = pos;
        }
        {
            Vector3 pos = transform.position;
            pos.x = -50;
            transform.position = pos;
        }
        // musicvol's quarter volume is replaced further down, so the music starts at full
        // loudness.
        musicvol();
        // source0 ends at full loudness as well, and ignoreListenerVolume keeps the listener's
        // master volume from scaling what it plays.
        source0.audio.volume = GameControl.loudness * 0.25f;
        source0.audio.ignoreListenerVolume = true;
        source0.audio.volume = GameControl.loudness;
        // The single rebirth effect is parked at x GameControl.off until rebirthfx moves it.
        newfxrebirth = (GameObject)Instantiate(fxrebirth, new Vector3(GameControl.off, 9, 0), Quaternion.Euler(0, 0, 0));
        // The ball pool is built in Awake, while the gold, flame and fireball pools wait for
        // Start.
        createfxball();
        // The music clip on this object's AudioSource repeats until musicgameover or musicwinlevel
        // stops it.
        audio.volume = GameControl.loudness;
        audio.Play();
        audio.loop = true;
    }

    public virtual void Start()
    {
        // Gold and flame pools are always built here. The two fireball pools are built only when
        // GameControl.fireball is positive; otherwise firel and firer build them on first use.
        creategold();
        createflamm();
        if (GameControl.fireball > 0)
        {
            createfirer();
            createfirebl();
        }
    }

    public virtual void LateUpdate()
    {
        // Runs once, on the first LateUpdate: loads the clips that the level's scripts asked for in
        // sn and lets go of the others; sn and audios must hold at least 100 entries.
        if (soundlist == 1)
        {
            soundlist = 0;
            for (i = 0; i < 100; i++)
            {
                if (GameControl.sn[i] == 1 && !(bool)audios[i])
                {
                    audios[i] = (AudioClip)Resources.Load(soundfiles[i]);
                }
                if (GameControl.sn[i] == 0 && (bool)audios[i])
                {
                    audios[i] = null;
                }
            }
        }
        // Camera x movement since the last frame. On the first frame it is measured from lastcx's
        // starting value.
        cmove = Camera.main.transform.position.x - lastcx;
        // source0 is snapped to the camera's x rather than shifted, so the music sources always
        // sit where the camera is.
        Vector3 pos0 = source0.transform.position;
        pos0.x = Camera.main.transform.position.x;
        source0.transform.position = pos0;
        // source1 to source5 move by the camera's delta so each keeps its offset from the camera:
        // a camera moving from 10 to 12 carries a source at 15 to 17.
        Vector3 pos1 = source1.transform.position;
        pos1.x = source1.transform.position.x + cmove;
        source1.transform.position = pos1;
        Vector3 pos2 = source2.transform.position;
        pos2.x = source2.transform.position.x + cmove;
        source2.transform.position = pos2;
        Vector3 pos3 = source3.transform.position;
        pos3.x = source3.transform.position.x + cmove;
        source3.transform.position = pos3;
        Vector3 pos4 = source4.transform.position;
        pos4.x = source4.transform.position.x + cmove;
        source4.transform.position = pos4;
        Vector3 pos5 = source5.transform.position;
        pos5.x = source5.transform.position.x + cmove;
        source5.transform.position = pos5;
        // Recorded after every source has used this frame's delta.
        lastcx = Camera.main.transform.position.x;
    }

    /// <summary>
    /// Stops the looping music and, if music[1] is assigned, plays it once from source0 placed at
    /// the camera's x. An unassigned slot leaves silence.
    /// </summary>
    public virtual void musicgameover()
    {
        audio.loop = false;
        audio.Stop();
        if ((bool)music[1])
        {
            Vector3 pos = source0.transform.position;
            pos.x = Camera.main.transform.position.x;
            source0.transform.position = pos;
            source0.audio.PlayOneShot(music[1]);
        }
    }

    /// <summary>
    /// Works like musicgameover, but plays music[2].
    /// </summary>
    public virtual void musicwinlevel()
    {
        audio.loop = false;
        audio.Stop();
        if ((bool)music[2])
        {
            Vector3 pos = source0.transform.position;
            pos.x = Camera.main.transform.position.x;
            source0.transform.position = pos;
            source0.audio.PlayOneShot(music[2]);
        }
    }

    /// <summary>
    /// Arguments arrive boxed as object and are unboxed through the Boo runtime helpers. The sx and
    /// sy parameters hide the static fields of the same name.
    /// </summary>
    public virtual void sfx(object sound, object sx, object sy)
    {
        // No sound plays while the player is dead or while GameControl.comingfromwin is 1.
        if (GameControl.dead == 0 && GameControl.comingfromwin != 1)
        {
            // An id whose clip was not loaded returns without playing anything.
            if (!(bool)audios[RuntimeServices.UnboxInt32(sound)])
            {
                return;
            }
            // Only sounds within 30 units of the player, measured in x and y, play. A sound at
            // (40, 0) with the player at (15, 0) is 25 away and plays.
            if (Vector3.Distance(new Vector3(RuntimeServices.UnboxSingle(sx), RuntimeServices.UnboxSingle(sy), 0), new Vector3(GameControl.px, GameControl.py, 0)) < 30)
            {
                // The cursor walks 1 to 5 and wraps. The sixth sound reuses source1 and moves it,
                // so a clip still playing there is then heard from the new spot.
                so++;
                if (so > 5)
                {
                    so = 1;
                }
                if (so == 1)
                {
                    {
                        // The chosen source goes to the sound's x and y with z -8 before
                        // PlayOneShot, which lets clips overlap on one source.
                        Vector3 pos = source1.transform.position;
                        pos.x = RuntimeServices.UnboxSingle(sx);
                        source1.transform.position = pos;
                    }
                    {
                        Vector3 pos = source1.transform.position;
                        pos.y = RuntimeServices.UnboxSingle(sy);
                        source1.transform.position = pos;
                    }
                    {
                        Vector3 pos = source1.transform.position;
                        pos.z = -8;
                        source1.transform.position = pos;
                    }
                    source1.audio.PlayOneShot(audios[RuntimeServices.UnboxInt32(sound)]);
                }
                if (so == 2)
                {
                    {
                        // Same placement as for source1, applied to source2.
                        Vector3 pos = source2.transform.position;
                        pos.x = RuntimeServices.UnboxSingle(sx);
                        source2.transform.position = pos;
                    }
                    {
                        Vector3 pos = source2.transform.position;
                        pos.y = RuntimeServices.UnboxSingle(sy);
                        source2.transform.position = pos;
                    }
                    {
                        Vector3 pos = source2.transform.position;
                        pos.z = -8;
                        source2.transform.position = pos;
                    }
                    source2.audio.PlayOneShot(audios[RuntimeServices.UnboxInt32(sound)]);
                }
                if (so == 3)
                {
                    {
                        // Same placement, applied to source3.
                        Vector3 pos = source3.transform.position;
                        pos.x = RuntimeServices.UnboxSingle(sx);
                        source3.transform.position = pos;
                    }
                    {
                        Vector3 pos = source3.transform.position;
                        pos.y = RuntimeServices.UnboxSingle(sy);
                        source3.transform.position = pos;
                    }
                    {
                        Vector3 pos = source3.transform.position;
                        pos.z = -8;
                        source3.transform.position = pos;
                    }
                    source3.audio.PlayOneShot(audios[RuntimeServices.UnboxInt32(sound)]);
                }
                if (so == 4)
                {
                    {
                        // Same placement, applied to source4.
                        Vector3 pos = source4.transform.position;
                        pos.x = RuntimeServices.UnboxSingle(sx);
                        source4.transform.position = pos;
                    }
                    {
                        Vector3 pos = source4.transform.position;
                        pos.y = RuntimeServices.UnboxSingle(sy);
                        source4.transform.position = pos;
                    }
                    {
                        Vector3 pos = source4.transform.position;
                        pos.z = -8;
                        source4.transform.position = pos;
                    }
                    source4.audio.PlayOneShot(audios[RuntimeServices.UnboxInt32(sound)]);
                }
                if (so == 5)
                {
                    {
                        // Same placement, applied to source5, the last slot before the cursor
                        // wraps.
                        Vector3 pos = source5.transform.position;
                        pos.x = RuntimeServices.UnboxSingle(sx);
                        source5.transform.position = pos;
                    }
                    {
                        Vector3 pos = source5.transform.position;
                        pos.y = RuntimeServices.UnboxSingle(sy);
                        source5.transform.position = pos;
                    }
                    {
                        Vector3 pos = source5.transform.position;
                        pos.z = -8;
                        source5.transform.position = pos;
                    }
                    source5.audio.PlayOneShot(audios[RuntimeServices.UnboxInt32(sound)]);
                }
            }
        }
    }

    /// <summary>
    /// Builds 20 gold pieces at x GameControl.off. A piece counts as free only while its x is -40
    /// or less, so fresh pieces are usable only when off lies at or below -40.
    /// </summary>
    public virtual void creategold()
    {
        for (i = 0; i < 20; i++)
        {
            newgold[i] = (GameObject)Instantiate(gold, new Vector3(GameControl.off, 1, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Places up to n free pieces at (gx, gy) and stops at the first free piece once n is used up.
    /// With slots 0 and 2 busy and n = 3, slots 1, 3 and 4 are used; if fewer are free, the rest
    /// are dropped.
    /// </summary>
    public virtual void goldrain(int n, float gx, float gy)
    {
        // A missing first piece is taken to mean the whole pool is gone, and a fresh set of 20
        // fills the array.
        if (!(bool)newgold[0])
        {
            creategold();
        }
        for (i = 0; i < 20; i++)
        {
            // Nothing in this class moves a placed piece back, so it stays taken until its x
            // returns to -40 or below.
            if (!(newgold[i].transform.position.x > -40))
            {
                if (n > 0)
                {
                    n--;
                    newgold[i].transform.position = new Vector3(gx, gy, -0.5f);
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Five flame objects, parked at x GameControl.off.
    /// </summary>
    public virtual void createflamm()
    {
        for (i = 0; i < 5; i++)
        {
            newflamm[i] = (GameObject)Instantiate(flamm, new Vector3(GameControl.off, 2, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Moves the first free flame to 2 units below gy. Nothing happens when all five are busy.
    /// </summary>
    public virtual void flame(float gx, float gy)
    {
        if (!(bool)newflamm[0])
        {
            createflamm();
        }
        for (i = 0; i < 5; i++)
        {
            if (!(newflamm[i].transform.position.x > -40))
            {
                newflamm[i].transform.position = new Vector3(gx, gy - 2, -0.5f);
                break;
            }
        }
    }

    /// <summary>
    /// Five polar effects. They are built on first use, since neither Awake nor Start calls this.
    /// </summary>
    public virtual void createpolar()
    {
        for (i = 0; i < 5; i++)
        {
            newpolar[i] = (GameObject)Instantiate(fxpolar, new Vector3(GameControl.off, 3, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Places the first free polar effect at (gx, gy) with z 1, or does nothing if all five are
    /// busy.
    /// </summary>
    public virtual void polar(float gx, float gy)
    {
        if (!(bool)newpolar[0])
        {
            createpolar();
        }
        for (i = 0; i < 5; i++)
        {
            if (!(newpolar[i].transform.position.x > -40))
            {
                newpolar[i].transform.position = new Vector3(gx, gy, 1);
                break;
            }
        }
    }

    /// <summary>
    /// Five left fireballs, built by Start or lazily by firel.
    /// </summary>
    public virtual void createfirebl()
    {
        for (i = 0; i < 5; i++)
        {
            newfirebl[i] = (GameObject)Instantiate(firebl, new Vector3(GameControl.off, 4, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Places the first free left fireball at z 1. It is skipped when none is at or below x -40.
    /// </summary>
    public virtual void firel(float gx, float gy)
    {
        if (!(bool)newfirebl[0])
        {
            createfirebl();
        }
        for (i = 0; i < 5; i++)
        {
            if (!(newfirebl[i].transform.position.x > -40))
            {
                newfirebl[i].transform.position = new Vector3(gx, gy, 1);
                break;
            }
        }
    }

    /// <summary>
    /// Five right fireballs, built by Start or lazily by firer.
    /// </summary>
    public virtual void createfirer()
    {
        for (i = 0; i < 5; i++)
        {
            newfirebr[i] = (GameObject)Instantiate(firebr, new Vector3(GameControl.off, 5, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Mirror of firel for the right-hand pool.
    /// </summary>
    public virtual void firer(float gx, float gy)
    {
        if (!(bool)newfirebr[0])
        {
            createfirer();
        }
        for (i = 0; i < 5; i++)
        {
            if (!(newfirebr[i].transform.position.x > -40))
            {
                newfirebr[i].transform.position = new Vector3(gx, gy, 1);
                break;
            }
        }
    }

    /// <summary>
    /// Ten magma objects, built on first use by makemagma.
    /// </summary>
    public virtual void createmagma()
    {
        for (i = 0; i < 10; i++)
        {
            newmagma[i] = (GameObject)Instantiate(magma, new Vector3(GameControl.off, 6, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Unlike most pools, a magma object counts as free while its x is no more than GameControl.off
    /// + 5. Up to n are placed, as in goldrain.
    /// </summary>
    public virtual void makemagma(int n, float gx, float gy)
    {
        if (!(bool)newmagma[0])
        {
            createmagma();
        }
        for (i = 0; i < 10; i++)
        {
            if (!(newmagma[i].transform.position.x > GameControl.off + 5))
            {
                if (n > 0)
                {
                    n--;
                    newmagma[i].transform.position = new Vector3(gx, gy, 1);
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Nine bat-fire objects, built on first use.
    /// </summary>
    public virtual void createbatfire()
    {
        for (i = 0; i < 9; i++)
        {
            newbatfire[i] = (GameObject)Instantiate(batfireobj, new Vector3(GameControl.off, 7, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Places the first free bat-fire object at (gx, gy) with z 0.5.
    /// </summary>
    public virtual void batfire(float gx, float gy)
    {
        if (!(bool)newbatfire[0])
        {
            createbatfire();
        }
        for (i = 0; i < 9; i++)
        {
            if (!(newbatfire[i].transform.position.x > -40))
            {
                newbatfire[i].transform.position = new Vector3(gx, gy, 0.5f);
                break;
            }
        }
    }

    /// <summary>
    /// Checks by itself whether the pool exists, so ecocoL can call it on every use.
    /// </summary>
    public virtual void createcocol()
    {
        if (!(bool)newcocoL[0])
        {
            for (i = 0; i < 3; i++)
            {
                newcocoL[i] = (GameObject)Instantiate(cocoL, new Vector3(GameControl.off, 8, 0), Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Places the first free of three left coconut effects. A fourth request while all are busy is
    /// dropped.
    /// </summary>
    public virtual void ecocoL(float gx, float gy)
    {
        createcocol();
        for (i = 0; i < 3; i++)
        {
            if (!(newcocoL[i].transform.position.x > -40))
            {
                newcocoL[i].transform.position = new Vector3(gx, gy, 0.5f);
                break;
            }
        }
    }

    /// <summary>
    /// Same guarded build as createcocol, for the right-hand pool.
    /// </summary>
    public virtual void createcocor()
    {
        if (!(bool)newcocoR[0])
        {
            for (i = 0; i < 3; i++)
            {
                newcocoR[i] = (GameObject)Instantiate(cocoR, new Vector3(GameControl.off, 9, 0), Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Mirror of ecocoL using the right-hand pool.
    /// </summary>
    public virtual void ecocoR(float gx, float gy)
    {
        createcocor();
        for (i = 0; i < 3; i++)
        {
            if (!(newcocoR[i].transform.position.x > -40))
            {
                newcocoR[i].transform.position = new Vector3(gx, gy, 0.5f);
                break;
            }
        }
    }

    /// <summary>
    /// Four splash effects, built only if the first slot is empty.
    /// </summary>
    public virtual void createsplash()
    {
        if (!(bool)newwaterfx[0])
        {
            for (i = 0; i < 4; i++)
            {
                newwaterfx[i] = (GameObject)Instantiate(watersplash, new Vector3(GameControl.off, 9, 0), Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// A splash counts as free only while its x is at or below GameControl.off itself.
    /// </summary>
    public virtual void splash(float gx, float gy)
    {
        createsplash();
        for (i = 0; i < 4; i++)
        {
            if (!(newwaterfx[i].transform.position.x > GameControl.off))
            {
                newwaterfx[i].transform.position = new Vector3(gx, gy, -1);
                break;
            }
        }
    }

    /// <summary>
    /// Casts a ray straight up from (gx, gy) and looks only at the first collider hit. It returns 1
    /// when that collider is tagged water or lava and lies less than 3 units away, otherwise 0.
    /// </summary>
    public virtual int into(float gx, float gy)
    {
        if (Physics.Raycast(new Vector3(gx, gy, 0), Vector3.up, out hit))
        {
            if (!(hit.distance >= 3))
            {
                if (hit.collider.gameObject.tag == "water")
                {
                    // The splash sits a quarter unit below the hit point, the surface above gy.
                    // Sound 1 is the water entry in soundfiles.
                    splash(gx, hit.point.y - 0.25f);
                    sfx(1, gx, gy);
                    return 1;
                }
                if (hit.collider.gameObject.tag == "lava")
                {
                    // Lava triggers smoke, sound 32 and a flame, which flame draws 2 units below
                    // gy.
                    fxsmoke(gx, gy);
                    sfx(32, gx, gy);
                    flame(gx, gy);
                    return 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Fifteen smoke puffs, built on first use.
    /// </summary>
    public virtual void createfxsmoke()
    {
        for (i = 0; i < 15; i++)
        {
            newsmokefx[i] = (GameObject)Instantiate(smokefx, new Vector3(GameControl.off, 9, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Places up to four puffs at (gx, gy) in the first free slots, scanning all 15 without
    /// breaking. With only two free slots, the static n is left at 2.
    /// </summary>
    public virtual void fxsmoke(float gx, float gy)
    {
        if (!(bool)newsmokefx[0])
        {
            createfxsmoke();
        }
        n = 4;
        for (i = 0; i < 15; i++)
        {
            if (n > 0)
            {
                if (!(newsmokefx[i].transform.position.x > -40))
                {
                    newsmokefx[i].transform.position = new Vector3(gx, gy, -1);
                    n--;
                }
            }
        }
    }

    /// <summary>
    /// Only one rebirth effect exists, so each call moves it away from wherever it last was.
    /// </summary>
    public virtual void rebirthfx(float gx, float gy)
    {
        newfxrebirth.transform.position = new Vector3(gx, gy, 0);
    }

    /// <summary>
    /// Three ball effects, built in Awake.
    /// </summary>
    public virtual void createfxball()
    {
        for (i = 0; i < 3; i++)
        {
            newfxball[i] = (GameObject)Instantiate(fxball, new Vector3(GameControl.off, 9, 0), Quaternion.Euler(0, 0, 0));
        }
    }

    /// <summary>
    /// Places the first free ball effect at z -2. The pool is rebuilt if its first object is gone.
    /// </summary>
    public virtual void ballfx(float gx, float gy)
    {
        if (!(bool)newfxball[0])
        {
            createfxball();
        }
        for (i = 0; i < 3; i++)
        {
            if (!(newfxball[i].transform.position.x > -40))
            {
                newfxball[i].transform.position = new Vector3(gx, gy, -2);
                break;
            }
        }
    }
}
