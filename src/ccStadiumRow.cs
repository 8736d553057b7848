/*
 * Animates one stadium row's crowd sprites with an idle bounce and a faster cheer, driven by two
 * ccTimers that Update advances. Awake gives each sprite a random inversion bit so neighbours
 * bounce out of phase, sets the sorting orders and starts the bounce. TriggerCheer switches to the
 * cheer timer; when it completes, reset drops the sprites to base height and restarts the bounce.
 * All three renderer arrays are walked with CrowdRenderers' length, so SeatRenderers and
 * RailRenderers need at least that many entries.
 */
using UnityEngine;

public class ccStadiumRow : MonoBehaviour
{
	private const float BOUNCE_INTERVAL = 0.5f;

	private const float CHEER_INTERVAL = 0.1f;

	public ccCrowdDensity Density;

	public SpriteRenderer[] CrowdRenderers, SeatRenderers, RailRenderers;

	public int BaseLayer;

	private ccTimer _cheerTimer, _bounceTimer;

	private int[] _inversionBit;
		
	private int _numSprites;

	private int _cheerState, _bounceState;

	private float _cheerDuration;

	private float _crowdBasePosition, _crowdBouncePosition, _crowdCheerPosition;

	private int _numTicksToDelay;

	private Vector3 _v1;

	private bool _isCrowdEnabled = true;

	public bool IsCrowdEnabled
	{
		get { return _isCrowdEnabled; }
		set 
		{ 
			if(_isCrowdEnabled != value)
			{
				_isCrowdEnabled = value;
                
				for(int i = 0; i < _numSprites; i++)
				{
					ccUtils.SetVisibility(CrowdRenderers[i].gameObject, value); 
				}
			}
		}
	}

	// mono methods

	public void Awake()
	{
		_numSprites = CrowdRenderers.Length;
		
		_inversionBit = new int[_numSprites];

		// setup the crowd rendering order
		for(int i = 0; i < _numSprites; i++)
		{
			_inversionBit[i] = UnityEngine.Random.Range(0, 2);

			// Flips a bit that would make three equal in a row, so at most two neighbours share a
			// phase: 1,1,1 becomes 1,1,0.
			if(i > 1 && _inversionBit[i] == _inversionBit[i-1] && _inversionBit[i-1] == _inversionBit[i-2])
			{
				_inversionBit[i] = (_inversionBit[i]+1)%2;
			}

			// Seats draw below the crowd and rails above it, counting up from BaseLayer.
			SeatRenderers[i].sortingOrder = BaseLayer;
			CrowdRenderers[i].sortingOrder = BaseLayer + 1;
			RailRenderers[i].sortingOrder = BaseLayer + 2;
		}
		
		// cheering anim //
		_crowdBasePosition = CrowdRenderers[0].transform.position.y;
		// The bounce lifts the crowd 0.1 units and the cheer lifts it 0.2 units.
		_crowdBouncePosition = _crowdBasePosition + 0.1f;
		_crowdCheerPosition = _crowdBasePosition + 0.2f;

		_cheerDuration = 2f;

		_bounceTimer = new ccTimer();
		_bounceTimer.TickInterval = BOUNCE_INTERVAL;
		_bounceTimer.Tick += (ccTimer timer) =>
		{
			// The random 0-4 tick delay, at 0.5 s per tick, staggers when each row first starts
			// bouncing; reset does not restore it.
			if(_numTicksToDelay > 0)
			{
				_numTicksToDelay--;
				return;
			}
			
			_bounceState = (_bounceState+1)%2;
			refresh();
		};
		
		_numTicksToDelay = UnityEngine.Random.Range(0, 5);
		
		_cheerTimer = new ccTimer();
		_cheerTimer.TickInterval = CHEER_INTERVAL;
		_cheerTimer.Tick += (ccTimer timer) =>
		{
			_cheerState = (_cheerState+1)%2;
			refresh();
		};
		_cheerTimer.Completed += (ccTimer timer) => 
		{ 
			reset(); 
		};

		// The 9999-second run keeps the bounce going until a cheer stops it; reset starts it again
		// afterwards.
		_bounceTimer.Start(9999f);
	}
	
	public void Update()
	{
		// Only one timer advances per frame, so the bounce is frozen while a cheer runs.
		if(_cheerTimer.IsActive)
		{  
			_cheerTimer.Update();
		}
		else
		{
			_bounceTimer.Update();
		}
	}
	
	public void TriggerCheer()
	{
		_cheerTimer.Start(_cheerDuration);
		_bounceTimer.Stop();
	}
	
	public void SetCrowdSprites(ccStadium stadium)
	{ 
		for(int i = 0; i < _numSprites; i++)
		{
			CrowdRenderers[i].sprite = stadium.GetRandomCrowdSprite(Density);
			ccUtils.SetVisibility(CrowdRenderers[i].gameObject, _isCrowdEnabled);
		}
	}
	
	public void SetTint(Color tintColor)
	{ 
		for(int i = 0; i < _numSprites; i++)
		{ 
			SeatRenderers[i].color = tintColor;   
		}
	}

	// utility 
	
	private void refresh()
	{ 
		bool bounceUp = false;
                
		for(int i = 0; i < _numSprites; i++)
		{ 
			_v1 = CrowdRenderers[i].transform.position;
			
			if(_cheerTimer.IsActive)
			{
				// While cheering, every sprite moves together and the inversion bits are ignored.
				bounceUp = (_cheerState == 0);
				
				_v1.y = bounceUp ? _crowdBasePosition : _crowdCheerPosition; 
			}
			else
			{
				bounceUp = (_bounceState == 0);
				// Sprites with inversion bit 1 take the opposite phase, so when the row state is 0
				// they sit raised and the others sit at base.
				bounceUp = (_inversionBit[i] == 1) ? !bounceUp : bounceUp;

				_v1.y = bounceUp ? _crowdBasePosition : _crowdBouncePosition;  
			}
			
			CrowdRenderers[i].transform.position = _v1;
		}
	}
	
	private void reset()
	{ 
		for(int i = 0; i < _numSprites; i++)
		{ 
			_v1 = CrowdRenderers[i].transform.position;
			_v1.y = _crowdBasePosition;

			CrowdRenderers[i].transform.position = _v1;
		}
		
		_bounceTimer.Start(9999f);
	}
}
