using UnityEngine;

/// <summary>
/// Convenience class.
/// </summary>
public class ccDialog : MonoBehaviour 
{
   /// <summary>
   /// Convenience-method that provides no arguments to the constructor.
   /// </summary>
   public void HandleYesClick()
   {

   }



   /// <summary>
   /// Convenience method that provides no arguments to the constructor.
   /// </summary>
   public void HandleNoClick()
   {

   }
   

   /// <summary>
   /// Convenience method that provides no arguments to the constructor.
   /// </summary>
   public void HandleCancelClick()
   {

   }
   
}
