/*
 * Shows the sum of a base value and an extra value, truncated to an integer, and relabels whenever
 * either part is set. For example, 10.7 + 2.6 = 13.3 shows as 13.
 */
using UnityEngine;

public class ccTriclopsStatsWidget : MonoBehaviour
{
	private const float _maxSpriteWidth = 223f;

	public UILabel ValueLabel;

    private float _baseValue;
    private float _extraValue;

    public float BaseValue
    {
    	set { _baseValue = value; refresh(); }
    }

    public float ExtraValue
    {
    	set { _extraValue = value; refresh(); }
    }

    public void Start()
    {
        refresh();
    }

    private void refresh()
    {
        var total = (int)(_baseValue + _extraValue);
        ValueLabel.text = (total == 0) ? "0" : total.ToString("#,###");
    }
}
