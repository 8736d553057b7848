/*
 * Lists every available achievement as a vertical column of widgets under Container, sorted with
 * ccAchievement.Compare, and sizes DragCollider to cover that column. The collider is resized and
 * moved before the loop because the first widget's Y is read back from the collider's new
 * position, and each later widget then sits one Spacing lower.
 */
using UnityEngine;
using System.Collections.Generic;

public class ccAchievementScene : ccScene
{
    public ccAchievementWidget AchievementPrefab;

    /// <summary>
    /// All instantiated Prefabs are added to this transform
    /// </summary>
    public Transform Container;

    public float Spacing = 210f;

    public float X = 50f;

    public float Y;

    public BoxCollider2D DragCollider;

    public override void Start()
    {
        List<ccAchievement> achievements = ccAchievements.GetAvailable();

        float width = DragCollider.size.x;

        // linear space each achievement widget
        float collider_height = (Spacing * achievements.Count);
        // With Spacing 210 and three achievements the height is 630 and the offset -210, so Y
        // starts at 210 and the widgets are placed at 210, 0 and -210.
        float collider_offset = -(collider_height - Spacing) / 2;
        DragCollider.size = new Vector2(width, collider_height);
        DragCollider.transform.localPosition = new Vector3(0, collider_offset, 0);
        Y = -DragCollider.transform.localPosition.y;

        achievements.Sort(delegate (ccAchievement a, ccAchievement b)
            {
                return ccAchievement.Compare(a, b);
            }
        );

        foreach (ccAchievement achievement in achievements)
        {
            ccAchievementWidget widget = Instantiate(AchievementPrefab) as ccAchievementWidget;
            widget.transform.parent = Container;
            widget.transform.localPosition = new Vector3(X, Y, 0f);
            widget.transform.localScale = Vector3.one;
            widget.Set(achievement);

            Y -= Spacing;
        }


        ccAchievementManager.instance.Process(false);
    }
}
