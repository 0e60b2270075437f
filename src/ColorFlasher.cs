using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flashes the alpha of the given images, texts, sprites and text meshes from 1 down to 0 and back,
/// once every time seconds, through SimpleTween on the owner object, until cancelled.
/// </summary>
public class ColorFlasher
{
    GameObject owner;
    Graphic[] images;
    Graphic[] texts;
    SpriteRenderer[] sprites;
    TextMesh[] textMeshes;
    float time;

    public ColorFlasher(GameObject owner, Image[] images, Text[] texts, SpriteRenderer[] sprites, TextMesh[] textMeshes, float time)
    {
        this.owner = owner;
        this.images = images;
        this.texts = texts;
        this.sprites = sprites;
        this.textMeshes = textMeshes;
        this.time = time;
    }

    public void FlashingAlpha()
    {
        SimpleTween.Value(owner, 1, 0, time / 2, SetAlpha, null, true);
    }

    /// <summary>Stops the flashing and leaves everything fully visible.</summary>
    public void Cancel()
    {
        SimpleTween.Cancel(owner, false);
        SetAlpha(1);
    }

    void SetAlpha(float a)
    {
        if (images != null) foreach (var g in images) if (g) g.color = WithAlpha(g.color, a);
        if (texts != null) foreach (var g in texts) if (g) g.color = WithAlpha(g.color, a);
        if (sprites != null) foreach (var s in sprites) if (s) s.color = WithAlpha(s.color, a);
        if (textMeshes != null) foreach (var t in textMeshes) if (t) t.color = WithAlpha(t.color, a);
    }

    static Color WithAlpha(Color c, float a)
    {
        return new Color(c.r, c.g, c.b, a);
    }
}
