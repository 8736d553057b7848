/*
 * One leaderboard row: setting RowNumber writes it to the number label, and Reset puts dash
 * placeholders in the nickname and value labels and hides the flag.
 */
using UnityEngine;

public class ccLeaderboardRow : MonoBehaviour
{
    //
    // INSPECTOR WIRING
    //
    public UILabel NumberLabel;
    public UILabel NicknameLabel;
    public UILabel ValueLabel;
	public ccFlag Flag;

	//
	// FIELDS
	//	

    private int _rowNumber;
    
    //
    // PROPERTIES
    //
    
    public int RowNumber {
        get { return _rowNumber; }
        set {
            _rowNumber = value;
            NumberLabel.text = _rowNumber.ToString();
        }
    }
    
    //
    // METHODS
    //
    
    public void Reset() {
        // Unity also calls a method named Reset in the editor when the component is added or
        // reset, so the placeholders appear then as well.
        NicknameLabel.text = "- - - -";
        ValueLabel.text = "-";
        ccUtils.Hide(Flag.gameObject);
    }
}
