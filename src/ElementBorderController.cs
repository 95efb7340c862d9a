/*
 * Shows one of three border sprites, or no border, on this object. ChangeBorder hides the whole
 * renderer for Empty; for any other type it enables the renderer and swaps the SpriteRenderer's
 * sprite. Both components are cached in Awake, so ChangeBorder depends on Awake having run.
 */
using UnityEngine;

public class ElementBorderController : MonoBehaviour
{
    public Sprite BorderSolidYellow;
    public Sprite BorderSolidRed;
    public Sprite BorderDashedGreen;

    private SpriteRenderer spriteRenderrer;
    private Renderer renderer; // make cache

    private void Awake()
    {
        spriteRenderrer = gameObject.GetComponent<SpriteRenderer>();
        renderer = GetComponent<Renderer>();
    }

    public void ChangeBorder(ElementBorderType type)
    {
        // Empty only disables drawing and leaves the last sprite assigned, so the next non-empty
        // type just re-enables the renderer and replaces the sprite.
        if (type == ElementBorderType.Empty)
        {
            renderer.enabled = false;
            return;
        }

        renderer.enabled = true;

        // A type with no case below keeps the previous sprite, which is now drawn again.
        switch (type)
        {
            case ElementBorderType.SolidYellow:

                spriteRenderrer.sprite = BorderSolidYellow;

                break;

            case ElementBorderType.SolidRed:

                spriteRenderrer.sprite = BorderSolidRed;

                break;

            case ElementBorderType.DashedGreen:

                spriteRenderrer.sprite = BorderDashedGreen;

                break;
        }
    }
}
