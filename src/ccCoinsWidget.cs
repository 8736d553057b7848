/*
 * Shows the current profile's coin total in a label. The change handler only stores the new total
 * in a buffer, and Update writes it to the label while auto refresh is on; a press opens the IAP
 * widget.
 */
using UnityEngine;

public class ccCoinsWidget : MonoBehaviour {
		
	public UILabel CoinsLabel;
	public UIButton IapButton;
	public ccIapWidget IapWidget;
	public bool IsAutoRefreshEnabled = true;
	
	private int _coins;
	private int _buffer;
	
	public int Coins {
        get { return _coins; }
        set { 
		    _coins = value;
		    // The format groups thousands and always prints at least one digit, so 12345 shows as
		    // 12,345 and 0 shows as 0.
		    CoinsLabel.text = _coins.ToString("#,##0");
		}
	}
	
	public void Start() {
		if (IapWidget == null) {
			IapWidget = FindObjectOfType<ccIapWidget>();
		}
		if (IapButton == null) {
			IapButton = GetComponentInChildren<UIButton>();
		}
		
		ccProfile.Current.CoinsChanged += handleCoinsChanged;
		// Seeding the buffer with the current total makes the first Update show it.
		_buffer = ccProfile.Current.Coins;
	}
	
	public void OnDestroy() {
		ccProfile.Current.CoinsChanged -= handleCoinsChanged;
	}
	
	public void Update() {
		if (IsAutoRefreshEnabled) {
			// -1 means nothing is waiting; a zero total is shown too.
			if (_buffer >= 0) {
				flush();
			}
		}
	}
	
	public void HandlePress() {
		IapWidget.Show();
	}
	
	private void flush() {
        Coins = _buffer;
		// -1 marks the buffer as empty, so each change writes the label once.
		_buffer = -1;
	}
	
	private void handleCoinsChanged(int totalCoins) {
		_buffer = totalCoins;
	}
}
