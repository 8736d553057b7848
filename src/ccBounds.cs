/*
 * Init sizes and places four BoxCollider2D walls around a UI widget's rectangle, records that
 * rectangle as Min and Max, and then deactivates the widget. Bounds is ordered up, right, down,
 * left.
 */
using UnityEngine;

public class ccBounds : MonoBehaviour
{
    private const float THICKNESS = 100.0f;

    public BoxCollider2D[] Bounds;
    public UIWidget LevelRegion;

    public Vector2 Min { get; private set; }
    public Vector2 Max { get; private set; }

	public void Init() {
        UIWidget region = LevelRegion;

        Vector2 center = region.transform.localPosition;
        Vector2 regionSize = new Vector2(region.width, region.height);
        float width = region.width;
        float height = region.height;

        // Offset by half the region plus half the wall thickness so the inner face of each wall
        // lies on the region edge.
        float hHalfWidth = (regionSize.x + THICKNESS) / 2.0f;
        // For a region 20 wide, hHalfWidth is (20 + 100) / 2 = 60, so the right wall's centre is
        // 60 right of the region centre and its inner face lies 10 right of it, on the edge.
        float vHalfWidth = (regionSize.y + THICKNESS) / 2.0f;
        
        // "up"
        Bounds[0].transform.localPosition = new Vector3(center.x, center.y + vHalfWidth, 0);
        Bounds[0].size = new Vector2(width, THICKNESS);

        // "right"
        Bounds[1].transform.localPosition = new Vector3(center.x + hHalfWidth, center.y, 0);
        Bounds[1].size = new Vector2(THICKNESS, height);

        // "down"
        Bounds[2].transform.localPosition = new Vector3(center.x, center.y - vHalfWidth, 0);
        Bounds[2].size = new Vector2(width, THICKNESS);

        // "left"
        Bounds[3].transform.localPosition = new Vector3(center.x - hHalfWidth, center.y, 0);
        Bounds[3].size = new Vector2(THICKNESS, height);

        // A region centred at (0, 0) with size 20 by 10 gives Min (-10, -5) and Max (10, 5).
        Min = new Vector2(center.x - regionSize.x * 0.5f, center.y - regionSize.y * 0.5f);
        Max = new Vector2(center.x + regionSize.x * 0.5f, center.y + regionSize.y * 0.5f);

        // Only the widget object is deactivated; Init still reads its size and position if it is
        // called again.
        LevelRegion.gameObject.SetActive(false);
    }	
}
