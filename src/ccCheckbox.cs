using UnityEngine;

/// <summary>
/// Checkox widget, which invokes the callback specified in <see cref="StateChanged"/>
/// whenever the checkbox state changes from check to unchecked and vice-versa.
/// </summary>
public class ccCheckbox : MonoBehaviour 
{
   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Check image which will show the checkbox is checked. Since useful, since images others than the
   /// one on which the component is attached to may be used.
   /// </summary>
   public GameObject Check;
   

   /// <summary>
   /// Whether the checkbox is checked or off at startup;
   /// </summary>
   public bool IsCheckedToStart;


   /// <summary>
   /// Callback that is invoked whenever the current checkbox state changes (both to checked and unchecked).
   /// </summary>
   public event System.Action<bool> StateChanged;


   //------------------------------------------------------------------------+
   // VARIABLES: instance                                                    |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Internal checkbox state.
   /// </summary>
   private bool _isChecked;
	
   
   //------------------------------------------------------------------------+
   // PROPERTIES: instance                                                   |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Input property that can be check and unchecked. It will be always synchronized with
   /// the widget's images and check data.
   /// </summary>
   public bool IsChecked
   {
      get { return _isChecked; }
      // Setting the property updates the check image but does not raise StateChanged; only
      // HandleClick does.
      set { _isChecked = value; refresh(); }
   }
	
	
	
   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Takes the startup state before any Start runs, so a scene's Start may still set IsChecked.
   /// </summary>
   public void Awake()
   {
      _isChecked = IsCheckedToStart;
   }


   /// <summary>
   /// Initializes the checkbox state to its default value.
   /// 
   /// Duplicate skipping was removed since this may cause issues down the line when there're other 
   /// scripts that attach to the object. At edit-time, we have to remember to set its checked state manually.
   /// </summary>
   public void Start()
   {
      // Matches the check image to _isChecked at startup, whatever scale the image had in the
      // scene.
      refresh();
   }
   

   /// <summary>
   /// Convenience method which toggles the checkbox state.
   /// </summary>
   public void HandleClick()
   {
      _isChecked = !_isChecked;
      // Handlers run before refresh, so they see the new state while the check image still shows
      // the old one.
      StateChanged.Raise(_isChecked);
      refresh();
   }
   
   
   
   //------------------------------------------------------------------------+
   // INTERNAL METHODS                                                       |
   //------------------------------------------------------------------------+	
   /// <summary>
   /// Refreshes checkbox with its appropriate images and other data.
   /// </summary>
   private void refresh()
   {
      // Check must be assigned. It is scaled to 1 or 0 rather than deactivated, so it stays active
      // when unchecked.
      ccUtils.SetVisibility(Check, _isChecked);
   }
}
