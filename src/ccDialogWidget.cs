using UnityEngine;
using System;

/// <summary>
/// Dialog single-use widget: displays platform-specific dialog with yes/no/cancel buttons, accepting title, delay and timeout parameters.
/// Convenient solution for displaying alerts across entire application with minimal effort.
/// </summary>
public class ccDialogWidget : MonoBehaviour 
{
   //------------------------------------------------------------------------+
   // VARIABLES: statics                                                     |
   //------------------------------------------------------------------------+
   private static ccDialogWidget _instance;
   
   
   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+
   
   /// <summary>
   /// Dialog title, which is either a header of a question to be asked.
   /// </summary>
   public UILabel TitleLabel;
   
   /// <summary>
   /// Dialog message, which is an additional message to be displayed under the title
   /// when applicable.
   /// </summary>
   public UILabel MessageLabel;
   
   /// <summary>
   /// 'Yes' button label.
   /// </summary>
   public UILabel YesLabel;
   
   
   /// <summary>
   /// 'No' button label.
   /// </summary>
   public UILabel NoLabel;
   
   /// <summary>
   /// 'Cancel' button object.
   /// </summary>
   public UIButton CancelButton;
   
   /// <summary>
   /// Applied on Show. Hide uses zero scale instead, so the widget stays active while hidden.
   /// </summary>
   public Vector3 VisibleScale = new Vector3(0.5f, 0.5f, 1.0f); 
   
   //------------------------------------------------------------------------+
   // VARIABLES: instance                                                    |
   //------------------------------------------------------------------------+
   private Action<ccDialogResponse> _callback;
   /// <summary>
   /// Starts true so the Hide call in Start passes its guard and actually hides the widget.
   /// </summary>
   private bool _isVisible = true;                 // Tweakable, so that we can toggle it at runtime if need be.
   
   
   //------------------------------------------------------------------------+
   // PROPERTIES: statics                                                    |
   //------------------------------------------------------------------------+   
   /// <summary>
   /// Direct reference to the DialogManager instance.
   /// </summary>   
   public static ccDialogWidget Instance 
   {
      get { return _instance; }
   }
   
   
   
   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Performs the initialization step. This is the preferred instantiation
   /// pattern that should be used when subclassing, instead of the constructor.
   /// </summary>
   public void Awake() 
   {
      if(_instance == null)
      {	
         _instance = this;
         DontDestroyOnLoad(this.gameObject);
      } 
      else 
      {
         Destroy(this.gameObject);
      }             
   }
   
   
   public void Start()
   {
      Hide();
   }
   
   public void Show(string title, string message, Action<ccDialogResponse> callback)
   {
      // Button texts come from ccStrings; only the title and message vary here.
      string yes = ccStrings.YES;
      string no  = ccStrings.NO;
      
      Show(title, message, yes, no, callback);
   }
   
   
   /// <summary>
   /// Displays the dialog widget.
   /// </summary>
   /// <param name="title">
   /// Dialog title, which is either a header of a question to be asked.
   /// </param>
   /// <param name="message">
   /// Dialog message, which is an additional message to be displayed under the title when applicable.
   /// </param>
   /// <param name="yes">
   /// 'Yes' button label.
   /// </param>
   /// <param name="no">
   /// 'No' button label.
   /// </param>
   public void Show(string title, string message, string yes, string no, Action<ccDialogResponse> callback)
   {
      // Only one dialog at a time. A Show while visible is dropped, and its callback is never
      // called.
      if(_isVisible) 
      {
         Debug.Log("DialogWidget: dialog is already visible!");
		 
         return;
      }
      
      
	   
      // The cancel button is scaled back to 1 on every Show because Hide shrinks it to zero.
      ccUtils.Show(CancelButton.gameObject);
      
      // set as active, so that we can show it to the user in a  second
      TitleLabel.text   = title.ToUpper();
      // All four texts are upper-cased, so none of them may be null.
      MessageLabel.text = message.ToUpper();
      YesLabel.text     = yes.ToUpper();
      NoLabel.text      = no.ToUpper();
      
      transform.localScale = VisibleScale;
      _isVisible = true;
      // The latest callback replaces any earlier one.
      _callback = callback;
   }
   
   

   
   /// <summary>
   /// Hides the yes/no/cancel button widget.
   /// </summary>
   public void Hide()
   {
      // Repeated Hide calls only log a message.
      if(!_isVisible) 
      {
         Debug.Log("DialogWidget: dialog is already hidden!");
         return;
      }
      
      ccUtils.Hide(CancelButton.gameObject);

      transform.localScale = Vector3.zero;
      
      _isVisible = false;
   }
   
   
   /// <summary>
   /// Handles a click on the 'Yes' button.
   /// </summary>
   public void HandleYesClick()
   {
      if(!_isVisible) { return; }
      
      // Hide runs before the callback, so a Show made from inside it opens a new dialog. Raise
      // skips a null callback.
      Hide();
      _callback.Raise(ccDialogResponse.Yes);
   }
   
   
   /// <summary>
   /// Handles a click on the 'No' button.
   /// </summary>
   public void HandleNoClick()
   {
      if(!_isVisible) { return; }
      
      Hide();
      _callback.Raise(ccDialogResponse.No);
   }
   
   
   public void HandleCancelClick()
   {
      if(!_isVisible) { return; }
      
      Hide();
      _callback.Raise(ccDialogResponse.Cancel);
   }
   
   
}
