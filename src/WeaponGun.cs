/*
 * A rapid-fire gun built on Weapon. PrepareFire opens or closes fire and steps a sound state: 0
 * idle, 1 after the start clip, 2 looping the continuous clip, 3 stopping. While fire is open and
 * the state is 2, FixedUpdate fires copies of the child fastprojectile at one per 0.1 seconds,
 * alternating between +FireOffset and -FireOffset. Each copy gets TimeRun, Speed, the root as its
 * originator, and the root's velocity as its drift.
 */
using UnityEngine;

public class WeaponGun : Weapon
{
    public float TimeRun = 0.8f;
    public float Speed = 250.0f;

    public bool fireopen = false;

    float reload = 0.0f;
    float reloadtimerate = 0.0f;
    float reloadtimeacc = 0.0f;

    public int soundmode = 0;
    float soundtime = 0.0f;

    public Vector3 FireOffset;

    int firedindex = 0;

    Vector3[] Fireoffsets = new Vector3[2];

    public override void Start()
    {
        base.Start();
        reloadtimerate = 0.1f;

        Fireoffsets[0] = this.FireOffset;
        Fireoffsets[1] = -this.FireOffset;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        
        statuschanged = false;
        
        reload += Time.deltaTime;
        // The cap keeps reload at one interval, so the loop fires at most one bullet per physics
        // step and no backlog builds while idle.
        if (reload >= reloadtimerate)
            reload = reloadtimerate;

        while (fireopen && (reload >= reloadtimerate) &&  (soundmode == 2) )
        {
            //fire
            GameObject my = this.gameObject;
            GameObject minigun_fp = Utils.FindChild(my, "fastprojectile");

            // firedindex++ % 2 alternates the offsets 0, 1, 0, 1.
            Vector3 loc = gameObject.transform.position + Fireoffsets[firedindex++ % 2];

            // Spawns one unit ahead along the gun's forward direction.
            GameObject bulletcopy = GameObject.Instantiate(minigun_fp, loc + transform.forward * 1.0f, transform.rotation) as GameObject;
            FastProjectileRun run = bulletcopy.GetComponent<FastProjectileRun>();
            run.TimeRun = this.TimeRun;
            run.Speed = this.Speed;
            run.originator = this.gameObject.transform.root.gameObject;
            // The root needs a Rigidbody; the bullet drifts with the shooter's velocity at the
            // moment of firing.
            run.OriginalSpeed = run.originator.rigidbody.velocity;

            bulletcopy.SetActive(true);
            
            reload -= reloadtimerate;
        }



        soundtime += Time.deltaTime;
        // Timeline: opening fire enters state 1. After 0.574 s the continuous clip starts and
        // state 2 allows shots; the clip replays every 0.615 s. Closing fire enters state 3, which
        // returns to 0 after 1.538 s.
        if ((soundmode == 1) && (soundtime > 0.574f))
        {
            SoundManager.PlayCappedSFX(SoundManager.Load("minigun_cont"), "minugun_cont", 1.0f, 1.0f, gameObject.transform.position);
            soundmode = 2;
            soundtime = 0.0f;
        }

        if ((soundmode == 2) && (soundtime > 0.615f))
        {
            SoundManager.PlayCappedSFX(SoundManager.Load("minigun_cont"), "minugun_cont", 1.0f, 1.0f, gameObject.transform.position);
            soundmode = 2;
            soundtime = 0.0f;
        }

        if ((soundmode == 3) && (soundtime > 1.538f))
        {
            soundmode = 0;
            soundtime = 0.0f;
        }



    }

    public override void PrepareFire(bool open)
    {
        if ((!fireopen) && (open))
        {
            // The start clip plays only from idle, so reopening during state 3 skips it but still
            // waits 0.574 s before shots.
            if (soundmode == 0)
                SoundManager.PlayCappedSFX(SoundManager.Load("minigun_start"), "minugun_start", 1.0f, 1.0f, gameObject.transform.position);
            //open
            soundmode = 1; // start 
            soundtime = 0.0f;
        }

        if ((fireopen) && (!open))
        {

            // Closing from state 2 plays the same start clip; closing from state 1 just moves to
            // state 3.
            if (soundmode == 2)
                SoundManager.PlayCappedSFX(SoundManager.Load("minigun_start"), "minugun_start", 1.0f, 1.0f, gameObject.transform.position);
            soundmode = 3;
            soundtime = 0.0f;
        }
            
        // Stored last so the checks above compare against the previous value.
        fireopen = open;
    }

}
