/*
 * Fills an achievement detail view with an image, given as a sprite key or a Sprite, and a
 * description text; each setter returns this so calls chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDetail : MonoBehaviour {
    public Image Image;
    public Text Description;

    public AchievementDetail SetIamge(string sprite) {
        Image.SetSprite(sprite, true);
        return this;
    }

    public AchievementDetail SetIamge(Sprite sprite) {
        Image.SetSprite(sprite);
        return this;
    }

    public AchievementDetail SetDescription(string text) {
        Description.SetText(text);
        return this;
    }
}
