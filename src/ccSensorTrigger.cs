using UnityEngine;

/// <summary>
/// Sensor trigger widget: performs a certain task when a specified tag collides against it. This is not a proper physics-based
/// trigger and no rigidbodies are involved for the moment, but it comes close to being a 1:1 replacement. 
/// 
/// The user has to provide it with collider and tag data, where the latter is crucial to identifying hits in game. An unlimited
/// number of tags can be passed as triggers, although this can be optimized further to limit overhead.
/// </summary>
public class ccSensorTrigger : MonoBehaviour 
{
    //------------------------------------------------------------------------+
    // VARIABLES: fields...                                                   |
    //------------------------------------------------------------------------+
    public string[] TriggerTags;

    /// <summary>
    /// Cached in Start. Tags can still be edited afterwards, but a change in array length is not
    /// seen.
    /// </summary>
    private int _numTriggerTags;
	
	
	//------------------------------------------------------------------------+
	// EVENTS: we don't, like, care what, like, the trigger has 'hit' in order | 
	// to trigger, so we're only including an Action event that returns the   |
	// object.                                                                |
	//------------------------------------------------------------------------+ 
	/// <summary>
	/// Callback that is invoked whenever a specified tag <paramref name="TriggerTag"/> intersects the trigger volume.
	/// </summary>
	public System.Action<GameObject> Triggered;
    

    //------------------------------------------------------------------------+
    // PUBLIC INSTANCE METHODS                                                |
    //------------------------------------------------------------------------+
    public void Start()
    {
        // TriggerTags must be assigned before Start, or this throws.
        _numTriggerTags = TriggerTags.Length;
    }


	/// <summary>
	/// Checks currently hit objects against the ones we're interested in ('hits'), and passes a reference to the object
	/// instance that collided with this trigger to <see cref="Triggered"/>, if any.
	/// </summary>
	/// <param name="c"></param>
    public void OnTriggerEnter2D(Collider2D c) 
    {
        // Listing a tag twice raises Triggered twice for one contact. With no listener, Raise does
        // nothing.
        for(int i = 0; i < _numTriggerTags; ++i)
        {
            // Exact, case-sensitive match against the collider's tag.
            if (c.tag == TriggerTags[i])
                Triggered.Raise(c.gameObject);
        }
    }
}
