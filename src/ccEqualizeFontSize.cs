/*
 * Shrinks a set of labels to a common font size shortly after start-up. It finds the label with
 * the smallest printed height and sets the fontSize of every other label to that height, or to
 * MinFontSizeAllowed when that value is above zero.
 */
using UnityEngine;

/// <summary>
/// On start, equalize the font sizes of the unilabels
/// </summary>
public class ccEqualizeFontSize : MonoBehaviour {
    public UILabel[] Targets;

    public int MinFontSizeAllowed = 0;
    public int MinFontSizeDetected = 0;

    private int _numTargets;
    private int _minTargetIndex;

    public ccEqualizeFontSize() { }

    public void Start() {
        if (Targets == null || Targets.Length < 1) {
            Debug.LogWarning("EqualizeFontSize: no targets detected!");
            return;
        }

        MinFontSizeDetected = int.MaxValue;
        _numTargets = Targets.Length;

        Invoke("equalize", 0.1f);
    }

    private void equalize() {
        int s = 0;

        for (int i = 0; i < _numTargets; i++) {
            s = (int)Targets[i].printedSize.y;

            // The strict comparison keeps the first label on ties; for example, heights 30, 24 and
            // 28 pick index 1 and set the other labels to 24.
            if (s < MinFontSizeDetected) {
                _minTargetIndex = i;
                MinFontSizeDetected = s;
            }
        }

        if (MinFontSizeAllowed > 0) {
            MinFontSizeDetected = MinFontSizeAllowed;
        }

        for (int i = 0; i < _numTargets; i++) {
            if (i != _minTargetIndex) {
                Targets[i].fontSize = MinFontSizeDetected;
            }
        }
    }
}
