/*
 * Emits and runs a group of 2D particles on one sprite layer. The constructor registers
 * OnIntervalUpdate with the shared pump at a 0.03 second interval, but nothing happens until
 * Start. After that, each tick spawns a burst once the spawn delay has passed, toggles between
 * active and inactive phases and updates every particle. It then removes the particles that
 * expired and, once the system lifespan is over, stops and clears the system. Each particle gets
 * the system's settings plus a random offset drawn from the matching Random field. Stop only
 * detaches from the pump, Clear removes the sprites, and Destroy does both.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelrolinParticle2dSystem
{
    //Functionality & Lifespan Data
    public int ID = -1;
    /// <summary>
    /// When false, no particles spawn, but existing ones keep updating.
    /// </summary>
    public bool Active;
    /// <summary>
    /// Seconds to stay active or inactive before switching; -1 keeps the current phase for good.
    /// </summary>
    public float ActiveInterval = -1f;
    public float InactiveInterval = -1f;
    /// <summary>
    /// Seconds after Start before the system destroys itself; -1 means it runs until destroyed.
    /// </summary>
    public float SystemLifespan = -1f;
    protected bool hasStarted = false;
    protected bool hasStopped = false;
    public float ParticleLifespan = 3f;
    public float ParticleLifespanRandom;
    /// <summary>
    /// Seconds between bursts, jittered on each check by up to plus or minus SpawnRateRandom.
    /// </summary>
    public float SpawnRate = 1f;
    public float SpawnRateRandom = 0f;
    /// <summary>
    /// Particles per burst; a fractional count rounds up, so 2.5 spawns three.
    /// </summary>
    public float SpawnCount = 1f;

    //Rendering Data
    protected int Layer;
    protected Material Atlas;
    public Rect TextureCoordinates = new Rect(0, 0, 0, 0);

    //Positional Data
    public Vector2 Position = new Vector2(0, 0);
    public Vector2 MinVelocity = new Vector2(-100, -100);
    public Vector2 MaxVelocity = new Vector2(100, 100);
    public Vector2 InitialVelocity = new Vector2(0, 1.5f);
    public Vector2 InheritedVelocity = new Vector2(0, 0);
    public Vector2 VelocityDampening = new Vector2(0, 0);
    /// <summary>
    /// Each Random field is the full width of a range centred on zero, added to the matching base
    /// value for each particle.
    /// </summary>
    public Vector2 PositionRandom = new Vector2(0, 0);
    public Vector2 MinVelocityRandom = new Vector2(0, 0);
    public Vector2 MaxVelocityRandom = new Vector2(0, 0);
    public Vector2 InitialVelocityRandom = new Vector2(0, 0);
    public Vector2 InheritedVelocityRandom = new Vector2(0, 0);
    public Vector2 VelocityDampeningRandom = new Vector2(0, 0);

    //Alpha Data
    public float MinAlpha = 0f;
    public float MaxAlpha = 1f;
    public float InheritedAlpha = 0f;
    public float InitialAlpha = 1f;
    public float AlphaDampening = 0f;
    public float MinAlphaRandom = 0f;
    public float MaxAlphaRandom = 0f;
    public float InheritedAlphaRandom = 0f;
    public float InitialAlphaRandom = 0f;
    public float AlphaDampeningRandom = 0f;

    //Scale data
    public float MinScale = 0f;
    public float MaxScale = 1f;
    public float InheritedScale = 0f;
    public float InitialScale = 1f;
    public float ScaleDampening = 0f;
    public float MinScaleRandom = 0f;
    public float MaxScaleRandom = 0f;
    public float InheritedScaleRandom = 0f;
    public float InitialScaleRandom = 0f;
    public float ScaleDampeningRandom = 0f;

    //Particles
    public List<SelrolinParticle2d> Particles = new List<SelrolinParticle2d>();
    /// <summary>
    /// Particles reported as expired during the update loop wait here, because removing them from
    /// Particles inside that foreach would throw.
    /// </summary>
    public List<SelrolinParticle2d> DestructionQueue = new List<SelrolinParticle2d>();

    protected float timeStarted;
    protected float lastSpawnTime;
    protected int pID = 0;

    //activity logic
    protected float activityTimer;
    /// <summary>
    /// Handle of the interval registration; it stays -1 when the parameterless constructor was
    /// used.
    /// </summary>
    protected int pumpId = -1;

    public SelrolinParticle2dSystem()
    {

    }

    public SelrolinParticle2dSystem(Material atlas, Rect textureCoord, int layer)
    {
        Atlas = atlas;
        Layer = layer;
        TextureCoordinates = textureCoord;

        hasStopped = false;

        pumpId = SelrolinGUIInterpolation.Pump.RegisterInterval(OnIntervalUpdate, 0.03f);
    }

    private void CreateParticle()
    {
        // IDs count up from 0 within each system. The owner reference lets the particle queue its
        // own removal.
        SelrolinParticle2d newParticle = new SelrolinParticle2d(pID++, this, Atlas, Layer, TextureCoordinates, new Vector2(Position.x + RandomRange(PositionRandom.x),
																												  Position.y + RandomRange(PositionRandom.y)),
                                                                                                     new Vector2(MinVelocity.x + RandomRange(MinVelocityRandom.x),
																												 MinVelocity.y + RandomRange(MinVelocityRandom.y)),
                                                                                                     new Vector2(MaxVelocity.x + RandomRange(MaxVelocityRandom.x),
																												 MaxVelocity.y + RandomRange(MaxVelocityRandom.y)),
                                                                                                     new Vector2(InitialVelocity.x + RandomRange(InitialVelocityRandom.x),
																												 InitialVelocity.y + RandomRange(InitialVelocityRandom.y)),
                                                                                                     new Vector2(InheritedVelocity.x + RandomRange(InheritedVelocityRandom.x),
																												 InheritedVelocity.y + RandomRange(InheritedVelocityRandom.y)),

                                                                                                     new Vector2(VelocityDampening.x + RandomRange(VelocityDampeningRandom.x),
																												 VelocityDampening.y + RandomRange(VelocityDampeningRandom.y)),
																												 
                                                                                                     ParticleLifespan + RandomRange(ParticleLifespanRandom),
                                                                                                     
                                                                                                     MinAlpha + RandomRange(MinAlphaRandom),
                                                                                                     MaxAlpha + RandomRange(MaxAlphaRandom),
                                                                                                     InheritedAlpha + RandomRange(InheritedAlphaRandom),
                                                                                                     InitialAlpha + RandomRange(InitialAlphaRandom),
                                                                                                     AlphaDampening + RandomRange(AlphaDampeningRandom),
                                                                                                     
                                                                                                     MinScale + RandomRange(MinScaleRandom),
                                                                                                     MaxScale + RandomRange(MaxScaleRandom),
                                                                                                     InheritedScale + RandomRange(InheritedScaleRandom),
                                                                                                     InitialScale + RandomRange(InitialScaleRandom),
                                                                                                     ScaleDampening + RandomRange(ScaleDampeningRandom));

        Particles.Add(newParticle);

    }

    private float RandomRange(float val)
    {
        UnityEngine.Random.seed += 1; //force an increment so each random number generated is unique
        // Returns a value from -val/2 to val/2: val 10 gives -5 to 5, and val 0 gives 0.
        return UnityEngine.Random.Range(0, val) - (val * 0.5f);
    }

    public void DestroyParticle(SelrolinParticle2d theParticle)
    {
        DestructionQueue.Add(theParticle);
    }

    public void OnIntervalUpdate()
    {
        if (hasStarted)
        {
            //handle particle spawning logic.
            if (Active)
            {
                // lastSpawnTime starts at 0, so the first tick after Start spawns a burst at once,
                // unless the app has been running for less than the spawn delay.
                if (Time.realtimeSinceStartup - lastSpawnTime > SpawnRate + Random.Range(-SpawnRateRandom, SpawnRateRandom))
                {
                    for (int i = 0; i < SpawnCount; i++)
                    {
                        CreateParticle();
                    }
                    lastSpawnTime = Time.realtimeSinceStartup;
                }

                //handle activity logic
                if (ActiveInterval != -1f)
                {
                    // activityTimer marks the start of the current phase; Start sets it, and each
                    // switch resets it.
                    if (Time.realtimeSinceStartup - activityTimer > ActiveInterval)
                    {
                        Active = false;
                        activityTimer = Time.realtimeSinceStartup;
                    }
                }
            }
            else
            {
                if (InactiveInterval != -1f)
                {
                    if (Time.realtimeSinceStartup - activityTimer > InactiveInterval)
                    {
                        Active = true;
                        activityTimer = Time.realtimeSinceStartup;
                    }
                }
            }

            // Particles are still updated while the system is inactive, so they live out their
            // lifespans after spawning stops.
            foreach (SelrolinParticle2d p in Particles)
            {
                p.Update();
            }

            // Removes each expired particle's sprite from the layer before dropping the particle
            // from the list.
            foreach (SelrolinParticle2d p in DestructionQueue)
            {
                SpriteCollection.Remove(Layer, p.spriteInstance);
                Particles.Remove(p);
            }
            DestructionQueue.Clear();

            if (SystemLifespan != -1f)
            {
                if (Time.realtimeSinceStartup - timeStarted > SystemLifespan)
                {
                    // Destroy unregisters this tick while it is running; the pump iterates a copy
                    // of its intervals, so this is allowed.
                    Destroy();
                }
            }
        }

    }

    /// <summary>
    /// Must be called after construction, because OnIntervalUpdate does nothing until hasStarted is
    /// set. The system lifespan and the activity phases count from here.
    /// </summary>
    public void Start()
    {
        Active = true;
        hasStarted = true;
        timeStarted = Time.realtimeSinceStartup;
        activityTimer = Time.realtimeSinceStartup;
    }

    public void Stop()
    {
        // Repeated calls do nothing. Sprites stay on screen until Clear runs.
        if (!hasStopped)
        {
            if (pumpId != -1)
            {
                SelrolinGUIInterpolation.Pump.UnRegisterInterval(pumpId);
            }
            hasStopped = true;
        }
    }

    public void Clear()
    {
        // Each sprite is taken off the layer before the list is emptied, so the particles
        // disappear from the screen.
        for (int i = 0; i < Particles.Count; i++)
        {
            SpriteCollection.Remove(Layer, Particles[i].spriteInstance);
            Particles[i] = null;
        }
        Particles.Clear();
    }


    public void Destroy()
    {
        Stop();
        Clear();
    }
}
