/*
 * Fills one achievement row from a ccAchievement and builds the row's icon sprite from a texture
 * under Resources. Set writes the upper-cased title and requirement and then branches on
 * completion. A completed row gets a green completed label and a hidden lock. Any other row gets a
 * cyan progress line, a visible lock and an icon darkened to 20% grey.
 */
using UnityEngine;

public class ccAchievementWidget : MonoBehaviour
{
    public UI2DSprite           IconSprite;
    public UI2DSprite           LockSprite;
    public UILabel              TitleLabel;
    public UILabel              RequirementLabel;
    public UILabel              RemainingLabel;

    public void Set(ccAchievement achievement)
    {
        TitleLabel.text         = achievement.LocalizedTitle.ToUpper();
        RequirementLabel.text   = achievement.Requirement.ToUpper();
        IconSprite.sprite2D     = GetSprite(achievement.SpriteId);

        if (achievement.IsComplete())
        {
            RemainingLabel.text = ccStrings.COMPLETED.ToUpper();
            RemainingLabel.color = Color.green;
            ccUtils.Hide(LockSprite);
        }
        else
        {
            // Count-type achievements get the need prefix followed by a space. Every other type
            // gets the best prefix followed by a colon and a space. Either prefix goes in front of
            // the achievement's Remaining text.
            string prefixStr = (achievement.Type == ccAchievementType.Count) ? ccStrings.NEED + " " : ccStrings.BEST + ": ";
            RemainingLabel.text = (prefixStr + achievement.Remaining).ToUpper();
            RemainingLabel.color = Color.cyan;
            ccUtils.Show(LockSprite);
            float c = 0.2f;
            IconSprite.color = new Color(c, c, c);
        }
    }

    public static Sprite GetSprite(ccAchievement achievement) { return GetSprite(achievement.SpriteId); }
    public static Sprite GetSprite(string id)
    {
        // The texture is loaded from an Achievements folder inside Resources, using the sprite id
        // as the file name.
        string tex2dId  = "Achievements/" + id;

        Texture2D tex2d = Resources.Load<Texture2D>(tex2dId);

        // The rect covers a fixed 170 by 170 pixel area from the texture's lower-left corner, so
        // every icon texture must be at least that large for Sprite.Create to accept it.
        float dim = 170f;
        Rect rect   = new Rect(0, 0, dim, dim);
        // Sprite.Create takes the pivot as a fraction of the rect: its centre.
        Vector2 pvt = new Vector2(0.5f, 0.5f);
        return Sprite.Create(tex2d, rect, pvt);
    }
}
