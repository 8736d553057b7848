/*
 * Shows an integer stat with digit grouping, writing zero as "0" because the "#,###" format
 * renders zero as empty.
 */
using UnityEngine;

public class ccMatchStatsWidget : MonoBehaviour
{
    // FIELDS
    public UILabel StatValueLabel;

    // PROPERTIES
    public int Value
    {
        set { StatValueLabel.text = value == 0 ? "0" : value.ToString("#,###"); }
    }
}
