/*
 * Draws a line of text as one sprite per character, cut from a font atlas through a
 * character-to-rect map and pushed onto a sprite layer. SetText rebuilds and measures the sprites,
 * SetPosition and SetScale move them, and the Animate methods hand per-character tweens to
 * SelrolinGUIInterpolation. TotalWidth and TotalHeight are in unscaled atlas pixels, so callers
 * multiply them by GUIAtlas.AspectMod when centring, as the store menu does.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextLabel  {
    public int Layer;
    public Rect ScreenPosition;

    public Material FontMaterial;

    public List<Sprite> Characters;
    public Dictionary<char, Rect> FontMap;

    /// <summary>
    /// Extra atlas pixels added after each character's width; negative values tighten the text.
    /// </summary>
    public float Kerning = 1f;

    public float TotalWidth;
    public float TotalHeight;

    /// <summary>
    /// The last alpha and scale applied; SetText gives them to new characters, and animations start
    /// from them.
    /// </summary>
    float cAlpha = 1;
    float cScale = 1;

    /// <summary>
    /// Creates an empty label: nothing is drawn until SetText, and the position stays at the origin
    /// until SetPosition.
    /// </summary>
    public TextLabel(int layer, Material mat, Dictionary<char, Rect> map) {

        Layer = layer;
        ScreenPosition = new Rect();
        Characters = new List<Sprite>();

        FontMaterial = mat;
        FontMap = map;

        TotalWidth = 0;
        TotalHeight = 0;
    }

    public TextLabel(Rect initialPosition, string text, int layer, Material mat, Dictionary<char, Rect> map) {

        Layer = layer;
        ScreenPosition = new Rect(initialPosition);
        Characters = new List<Sprite>();

        FontMaterial = mat;
        FontMap = map;

        SetText(text);
    }

    // Sets the text for the label, clearing the previous letters.
    public void SetText(string text) {
        SetText(text, false);
    }

    /// <summary>
    /// Removes the previous characters, then lays out the new ones left to right from
    /// ScreenPosition, adding Kerning after each one, including the last. Characters missing from
    /// the map are logged and skipped, adding no width. For "P12" with 20 pixel glyphs and kerning
    /// -2, TotalWidth is 3 * 18 = 54. With animate set, each character grows from 0, with a longer
    /// tween the later it is: 0.2 s for the first and 0.5 s for the fourth.
    /// </summary>
    public void SetText(string text, bool animate) {

        Clear();

        float tempWidth = 0;
        TotalHeight = 0;

        for (int i = 0; i < text.Length; i++) {
            if (FontMap.ContainsKey(text[i])) {
                Sprite temp = new Sprite(FontMaterial);
                SpriteCollection.PushBack(Layer, temp);
                temp.TexturePosition = new Rect(FontMap[text[i]]);
                temp.ScreenPosition = new Rect(ScreenPosition.x + (tempWidth) * GUIAtlas.AspectMod.x, ScreenPosition.y, temp.TexturePosition.width * GUIAtlas.AspectMod.x, temp.TexturePosition.height * GUIAtlas.AspectMod.y);
                tempWidth += (Kerning + temp.TexturePosition.width);
                Characters.Add(temp);

                temp.Alpha = cAlpha;

                temp.Scale = cScale;

                if (temp.TexturePosition.height > TotalHeight)
                    TotalHeight = temp.TexturePosition.height;

                if (animate)
                    SelrolinGUIInterpolation.InterpolateGUI(temp, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), (i + 2f) * 0.1f);

            } else
                UnityEngine.Debug.Log("Key: _" + text[i] + "_ does not exist.");

        }

        TotalWidth = tempWidth;
    }

    // Resets the position for the label, and sets it the new position.
    public void SetPosition(Rect screenPosition) {

        // Moves the existing characters without rebuilding them. Only the x and y of the given
        // rect are used, and TotalHeight can only grow here, since SetText is what resets it.
        float modX = GUIAtlas.AspectMod.x;
        float modY = GUIAtlas.AspectMod.y;

        ScreenPosition = new Rect(screenPosition);

        float tempWidth = 0;

        foreach (Sprite cs in Characters) {
            cs.ScreenPosition = new Rect(ScreenPosition.x + (tempWidth) * modX, ScreenPosition.y, cs.TexturePosition.width * modX, cs.TexturePosition.height * modY);
            tempWidth += (Kerning + cs.TexturePosition.width);

            if (cs.TexturePosition.height > TotalHeight)
                TotalHeight = cs.TexturePosition.height;
        }

        TotalWidth = tempWidth;
    }

    public void SetAlpha(float val) {
        cAlpha = val;

        foreach (Sprite cs in Characters) 
        { cs.Alpha = val;  }
    }

    /// <summary>
    /// Scale is stored on each sprite, then positions are recomputed from the unchanged
    /// ScreenPosition.
    /// </summary>
    public void SetScale(float val){ 
        cScale = val;

        foreach (Sprite cs in Characters)
        { cs.Scale = val; }

        SetPosition(ScreenPosition);
    }

    /// <summary>
    /// Tweens every character from the cached alpha to the target and records the target at once,
    /// so text set during the tween appears at the target alpha.
    /// </summary>
    public void AnimateAlpha(float TargetAlpha, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType) {

        foreach (Sprite cs in Characters) {
            SelrolinGUIInterpolation.InterpolateGUI(cs, SelrolinGUIInterpolation.ModTypes.ALPHA, InterpolationType, new Vector3(cAlpha, 0, 0), new Vector3(TargetAlpha, 0, 0), Duration);
        }
        cAlpha = TargetAlpha;
    }


    /// <summary>
    /// Stores the destination as the new ScreenPosition with zero size, and tweens each character
    /// by MoveVector from its current place.
    /// </summary>
    public void AnimatePosition(Vector3 MoveVector, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType)
    {
        ScreenPosition = new Rect(ScreenPosition.x + MoveVector.x, ScreenPosition.y + MoveVector.y, 0, 0);

        foreach (Sprite cs in Characters)
        {
            SelrolinGUIInterpolation.InterpolateGUI(cs, SelrolinGUIInterpolation.ModTypes.POSITION, InterpolationType, new Vector3(0, 0, 0), MoveVector, Duration);
        }
    }
 
    /// <summary>
    /// Works like AnimateAlpha, but for scale.
    /// </summary>
    public void AnimateScale(float TargetScale, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType) {

        foreach (Sprite cs in Characters) {
            SelrolinGUIInterpolation.InterpolateGUI(cs, SelrolinGUIInterpolation.ModTypes.SCALE, InterpolationType, new Vector3(cScale, 0, 0), new Vector3(TargetScale, 0, 0), Duration);
        }
        cScale = TargetScale;
    }

    // Clears all the letters and cleans up the inner spritecollection.
    public void Clear() {
        // Each sprite is taken off its layer before the list is emptied, so replaced text leaves
        // no old characters drawn.
        for (int i = 0; i < Characters.Count; i++) {
            SpriteCollection.Remove(Layer, Characters[i]);
            Characters[i] = null;
        }
        Characters.Clear();
    }
}
