/*
 * Drives the ball's effects, sounds and shot state around each shot. Shoot starts a shot and turns
 * on whichever effect modes are active, Reset clears the shot flags before the next one, and Fire
 * swaps the fire effect against the trail. OnCollisionEnter turns each contact into a sound scaled
 * by impact speed, records post and wall hits, and ends the shared ball-force and second-move
 * state on GameScript. Update pushes the inspector colour array into the star, spark and trail
 * effects once whenever apply is set.
 */
using UnityEngine;

public partial class BallScript : MonoBehaviour {

    public ParticleEmitter fire;
    public ParticleEmitter sparks;
    public ParticleAnimator sparksAnimator;
    public ParticleEmitter stars;
    public ParticleAnimator starsAnimator;
    public ParticleEmitter smoke;
    public ParticleEmitter grass;
    public TimedTrailRenderer trail;
    public GameScript gameScript;
    public TargetWave targetWave;

    [HideInInspector]
    public int ballNo;

    [HideInInspector]
    public bool goalPost = false; 

    /// <summary>
    /// Reading returns ballNo; writing stores the number first and then calls SetBall, so SetBall
    /// already sees the new value.
    /// </summary>
    [HideInInspector]
    public int currentBall {
        get{return ballNo; }
        set{ ballNo = value; SetBall(); }
    }

    float shootTimer = 0;
    bool trailMode = false;
    bool fireMode = false;
    bool sparksMode = false;
    bool starsMode = false;
    bool isFlicked = false;
    public bool apply = false;
    public Color[] colors;
    public bool hitWall = false;
    SoundManager soundManager;

    void Start () {
	    soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Dribbling uses a high angular drag of 6 while the ball is idle; other modes use 0.2 from
        // the start.
        rigidbody.angularDrag = Setting.currentMode == GameModes.Dribbling ? 6 : 0.2f;
	}
	
    /// <summary>
    /// Switches every active effect mode on or off together; inactive modes are left as they are.
    /// </summary>
    void Special(bool state)
    {
        if(trailMode)
            trail.emit = state;
        if(fireMode)
            fire.emit = state;
        if(sparksMode)
            sparks.emit = state;
        if(starsMode)
            stars.emit = state;
    }

    /// <summary>
    /// Does nothing when stars or sparks mode is on. Otherwise fire and trail are kept opposite, so
    /// the trail returns when the fire stops.
    /// </summary>
    public void Fire(bool state)
    {
        if( !starsMode && !sparksMode)
        {
            if(state)
            {
                fire.emit = true;
                if(trailMode)
                    trail.emit = false;
            }
            else
            {
                fire.emit = false;
                if(trailMode)
                    trail.emit = true;
            }
        }
    }

    /// <summary>
    /// Clears the per-shot flags so hits from the last shot do not carry into the next one.
    /// Clearing the trail first stops the old path from showing when emitting resumes.
    /// </summary>
    public void Reset()
    {
        isFlicked = false;
        goalPost = false;
        hitWall = false;
        if(trailMode)
            trail.Clear();
        if(fireMode || starsMode || sparksMode || trailMode)
            Special(false);
        // Restores the dribbling drag that Shoot lowered, so the ball settles again between shots.
        if(Setting.currentMode == GameModes.Dribbling)
            rigidbody.angularDrag = 6;
    }
    
     /// <summary>
     /// shootTimer marks when the shot began; OnCollisionEnter ignores goalkeeper handling for the
     /// first 0.1 seconds after it.
     /// </summary>
     public void Shoot()
    {
        isFlicked = true;
        shootTimer = Time.time;
        if(fireMode || starsMode || sparksMode || trailMode)
            Special(true);
        if(Setting.currentMode == GameModes.Dribbling)
            rigidbody.angularDrag = 0.2f;
        grass.Emit();
    }

    /// <summary>
    /// Acts as a one-shot trigger: apply is cleared before the colours are copied, so the three
    /// assignments happen once per set.
    /// </summary>
    void Update()
    {
        if(apply)
        {
            apply = false;
            starsAnimator.colorAnimation = colors;
            sparksAnimator.colorAnimation = colors;
            trail.colors = colors;
        }
    }

    void OnCollisionEnter(Collision colission) 
    {
        // Impact loudness is the relative speed divided by 10, so a 15 m/s hit gives power 1.5.
        float power = colission.relativeVelocity.magnitude / 10;
 
        // Only hits made more than 0.1 s after the shot count here, which skips contacts made at
        // the moment of the kick.
        if(isFlicked && (Time.time > shootTimer + 0.1f))
        {
          if (colission.transform.name == "GK" && gameScript.ballForce)
           {
               soundManager.PlayOneShot(soundManager.topSound, power * 0.5f);
               if(!gameScript.isGoal)
               {
                   // Reverses the ball's z velocity and scales the whole vector by 0.3 when no
                   // goal has been scored, so (1, 2, 10) becomes (0.3, 0.6, -3).
                   rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, rigidbody.velocity.z * -1) * 0.3f;
                   targetWave.Pulse(this.transform.position, 0.75f, false);
               }
           }
           // Any counted contact ends ballForce and secondMove, so only the first object the ball
           // meets after the shot can bounce it off GK.
           gameScript.ballForce = false;
           gameScript.secondMove = false;
        }

        // Each collider name picks its own sound; other objects play the default sound only when
        // power exceeds 1, which means a relative speed above 10.
        if (colission.transform.name == "reklam_collider") 
        {
            soundManager.PlayOneShot(soundManager.panoSound, power * 0.3f);
        }
        else if (colission.transform.name == "file_collider") 
        {
            soundManager.PlayOneShot(soundManager.fileSound, power);
        }
        else if (colission.transform.name == "direk_collider") 
        {
            soundManager.PlayOneShot(soundManager.direkSound, power);
            // goalPost stays true until Reset, so later code can still see that the post was hit
            // after the ball has moved on.
            goalPost = true;
            smoke.Emit();
        }
        else if(colission.transform.name == "WP")
        {
            hitWall = true;
            soundManager.PlayOneShot(soundManager.topSound, power * 0.5f);
            // Picks one wall clip at random; the int overload of Random.Range excludes the upper
            // bound, so the index always stays inside the array.
            soundManager.PlayOneShot(soundManager.wallSounds[Random.Range(0,soundManager.wallSounds.Length)], 0.5f);
        }
        else
        {
            if(power > 1)
                soundManager.PlayOneShot(soundManager.topSound, power * 0.3f);
        }
    }
}
