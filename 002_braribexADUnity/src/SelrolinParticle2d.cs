/*
 * Moves one sprite-backed particle. Each Update call steps its position by a damped, clamped
 * velocity, damps and clamps its alpha and scale the same way, and copies the results to the
 * sprite. The constructor creates the sprite on the given layer and places it. Once the particle
 * outlives its lifespan, Update hands it to the owning system, which removes it later. Positions
 * are multiplied by GUIAtlas.AspectMod per axis when written to the sprite.
 */
using UnityEngine;

public class SelrolinParticle2d
{

    public int ID;

    private SelrolinParticle2dSystem Owner;
    public Sprite spriteInstance;
    private Material Atlas;
    private int Layer;
    private Rect TextureCoord;

    private Vector2 Position;
    private Vector2 InitialPosition;

    private Vector2 MinVelocity;
    private Vector2 MaxVelocity;

    private Vector2 Velocity;
    private Vector2 InitialVelocity;
    private Vector2 InheritedVelocity;
    private Vector2 VelocityDampening; //how much velocity is suppressed in each update 0.1 = 10% stopping 1 = instant stop

    private float Lifespan;
    private float MinAlpha;
    private float MaxAlpha;
    private float InheritedAlpha;
    private float InitialAlpha;
    private float AlphaDampening; //how much alpha is suppressed in each update, 0.1 = 10% decrease, 1 = instant decreas
    private float Alpha;

    private float MinScale;
    private float MaxScale;
    private float InheritedScale;
    private float InitialScale;
    private float ScaleDampening; //how much scale is suppressed in each update, 0.1 = 10%, 1 = instant decrease
    private float Scale;

    /// <summary>
    /// Real-time start of the particle's life, which Update compares against Lifespan.
    /// </summary>
    private float timeStarted;
    private float latestTimestamp;

    public SelrolinParticle2d()
    {

    }

    public SelrolinParticle2d(int id, SelrolinParticle2dSystem owner, Material atlas, int layer, Rect textureCoord, Vector2 position, Vector2 minVelocity, Vector2 maxVelocity, Vector2 initialVelocity, Vector2 inheritedVelocity, Vector2 velocityDampening, float lifespan, float minAlpha, float maxAlpha, float inheritedAlpha, float initialAlpha, float alphaDampening, float minScale, float maxScale, float inheritedScale, float initialScale, float scaleDampening)
    {
        ID = id;
        Owner = owner;
        Atlas = atlas;
        Layer = layer;
        TextureCoord = textureCoord;
        Position = position;
        InitialPosition = position;
        MinVelocity = minVelocity;
        MaxVelocity = maxVelocity;
        InitialVelocity = initialVelocity;
        Velocity = initialVelocity;
        InheritedVelocity = inheritedVelocity;
        VelocityDampening = velocityDampening;
        AlphaDampening = alphaDampening;
        ScaleDampening = scaleDampening;
        Lifespan = lifespan;
        MinAlpha = minAlpha;
        MaxAlpha = maxAlpha;
        InheritedAlpha = inheritedAlpha;
        InitialAlpha = initialAlpha;
        Alpha = initialAlpha;
        MinScale = minScale;
        MaxScale = maxScale;
        InheritedScale = inheritedScale;
        InitialScale = initialScale;
        Scale = initialScale;
        spriteInstance = new Sprite(Atlas);
        SpriteCollection.PushBack(Layer, spriteInstance); //set the texture position and attach to layer
        spriteInstance.TexturePosition = new Rect(TextureCoord);
        // The screen rect is the position and the texture size, each axis multiplied by
        // GUIAtlas.AspectMod.
        spriteInstance.ScreenPosition = new Rect(Position.x * GUIAtlas.AspectMod.x, Position.y * GUIAtlas.AspectMod.y, spriteInstance.TexturePosition.width * GUIAtlas.AspectMod.x, spriteInstance.TexturePosition.height * GUIAtlas.AspectMod.y);

        timeStarted = Time.realtimeSinceStartup;
    }

    public void Update()
    {
        float tempTimestamp = Time.realtimeSinceStartup - timeStarted;

        latestTimestamp = tempTimestamp;

        // An expired particle is only queued for removal by its owner. Without an owner it simply
        // stops changing and keeps its sprite.
        if (latestTimestamp > Lifespan)
        {
            if (Owner != null)
            {
                Owner.DestroyParticle(this);
            }

            return;
        }

        //update position
        Vector2 tempVelocity = new Vector2(Velocity.x, Velocity.y); //so that we don't accumulate the inherited velocity into the next update
        tempVelocity += InheritedVelocity;
        // Example: velocity (0, 1.5), inherited (0, 0.5) and dampening (0, 0.1) give a step of (0,
        // 1.8), while the stored velocity becomes (0, 1.35).
        tempVelocity.x *= 1f - VelocityDampening.x;
        tempVelocity.y *= 1f - VelocityDampening.y;
        // Clamping applies the minimum and then the maximum, so if a minimum exceeds its maximum
        // the maximum wins.
        tempVelocity.x = tempVelocity.x < MinVelocity.x ? MinVelocity.x : tempVelocity.x;
        tempVelocity.x = tempVelocity.x > MaxVelocity.x ? MaxVelocity.x : tempVelocity.x;
        tempVelocity.y = tempVelocity.y < MinVelocity.y ? MinVelocity.y : tempVelocity.y;
        tempVelocity.y = tempVelocity.y > MaxVelocity.y ? MaxVelocity.y : tempVelocity.y;

        Velocity.x *= 1f - VelocityDampening.x;
        Velocity.y *= 1f - VelocityDampening.y;

        // The step is per Update call, not per second, so speed depends on how often the owner
        // updates.
        Position += tempVelocity;

        spriteInstance.ScreenPosition = new Rect(Position.x * GUIAtlas.AspectMod.x, Position.y * GUIAtlas.AspectMod.y, spriteInstance.TexturePosition.width * GUIAtlas.AspectMod.x, spriteInstance.TexturePosition.height * GUIAtlas.AspectMod.y);

        //update the alpha
        Alpha += InheritedAlpha;
        // Unlike velocity, inherited alpha is added to the stored value, so it accumulates. With
        // dampening 0.1 and nothing inherited, alpha 1 becomes 0.9, then 0.81.
        Alpha *= 1f - AlphaDampening;
        Alpha = Alpha < MinAlpha ? MinAlpha : Alpha;
        Alpha = Alpha > MaxAlpha ? MaxAlpha : Alpha;

        spriteInstance.Alpha = Alpha;

        //update the scale
        Scale += InheritedScale;
        // Scale follows the same add, damp and clamp rule as alpha.
        Scale *= 1f - ScaleDampening;
        Scale = Scale < MinScale ? MinScale : Scale;
        Scale = Scale > MaxScale ? MaxScale : Scale;

        spriteInstance.Scale = Scale;

    }

    public void Reset()
    {
        // Restores the starting state and restarts the lifetime clock; the sprite only moves on
        // the next Update.
        Position = InitialPosition;
        Alpha = InitialAlpha;
        Scale = InitialScale;
        Velocity = InitialVelocity;
        timeStarted = Time.realtimeSinceStartup;
    }


}
