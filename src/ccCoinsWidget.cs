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
		    // The "#,###" format shows zero as an empty string.
		    CoinsLabel.text = _coins.ToString("#,###");
		}
	}
	
	public void Start() {
		if (IapWidget == null) {
			IapWidget = FindObjectOfType<ccIapWidget>();
		}
		if (IapButton == null) {
			IapButton = GetComponentInChildren<UIButton>();
		}
		
		ccProfile.Current.CoinsChanged += (totalCoins) => {
			_buffer = totalCoins;
		};
		_buffer = ccProfile.Current.Coins;
	}
	
	public void Update() {
		if (IsAutoRefreshEnabled) {
			// A zero total is never flushed, so the label keeps its last value.
			if (_buffer > 0) {
				flush();
			}
		}
	}
	
	public void HandlePress() {
		IapWidget.Show();
	}
	
	private void flush() {
        Coins = _buffer;
		_buffer = 0;
	}
}
