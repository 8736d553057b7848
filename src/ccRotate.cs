using UnityEngine;

/// <summary>
/// Runtime Z-axis, rotation component, similar to NGUI's <see cref="TweenRotation"/>
/// component. 
/// 
/// This is different, in that you do not specify a starting/ending range; the component will perpetually
/// rotate infinitely around the Z-axis, at a constant rate of <paramref name="Speed"/> in degrees/second. The more
/// complex TweenRotation component is also able to control rotation around the axes using animation curves,
/// which is not supported here.
/// </summary>
public class ccRotate : MonoBehaviour 
{
   //------------------------------------------------------------------------+
   // VARIABLES: serializable
   //------------------------------------------------------------------------+
   /// <summary>
   /// Rotation speed in degrees/second.
   /// </summary>
   public float Speed = 1.0f;
   
   
   /// <summary>
   /// Object to be rotated.
   /// </summary>
   public Transform Target;
   
   
   
   //------------------------------------------------------------------------+
   // VARIABLES: instance
   //------------------------------------------------------------------------+
   private float _rotation = 0.0f;
   
   
   
    
   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Initialization method, which verifies that Target is not null.
   /// </summary>
   public void Start()
   {
      if(Target == null)
      {
         // Defaults to this object's transform when none is assigned.
         Target = transform;
      }
   }



   /// <summary>
   /// Performs a an increment step to the rotation value on each frame,
   /// in order to smoothly produced animated results.
   /// </summary>
   public void Update() 
   {
      // The angle accumulates without wrapping. Speed 90 reaches 90 degrees after one second and
      // keeps growing.
      _rotation += Time.deltaTime * Speed;
      // Rebuilds the world rotation each frame, so any X or Y tilt and any rotation applied
      // elsewhere are overwritten.
      Target.rotation = Quaternion.Euler(0, 0, _rotation);
   }
   

   
}
