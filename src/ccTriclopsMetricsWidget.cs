/*
 * Shows an integer in a label with group separators, so 12345 shows as 12,345.
 */
using UnityEngine;

public class ccTriclopsMetricsWidget : MonoBehaviour
{
    public UILabel ValueLabel;

    private int _value;
    public int Value
    {
        get { return _value; }
        set { _value = value;
              // Zero needs its own case because the "#,###" format turns 0 into an empty string.
              ValueLabel.text = (_value == 0) ? "0" : _value.ToString("#,###");
            }
    }
}
