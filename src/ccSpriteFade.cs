using UnityEngine;
using System;

/// <summary>
/// Sprite (object) fade-in and fade out helper class.
/// </summary>
public class ccSpriteFade : MonoBehaviour 
{
   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Sprite to be faded in and out.
   /// </summary>
   public SpriteRenderer Target;


   /// <summary>
   /// Fade duration, in seconds.
   /// </summary>
   public float Duration = 1.0f;


   /// <summary>
   /// Callback that is invoked at the end of every transition.
   /// </summary>
   public event Action<ccSpriteFade> Completed;




   //------------------------------------------------------------------------+
   // VARIABLES: instance                                                    |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Whether the sprite is visible or not.
   /// </summary>
   public bool IsVisible;



   /// <summary>
   /// Transition direction.
   /// </summary>
   public float Direction;



   /// <summary>
   /// Fade timer instance.
   /// </summary>
   private ccTimer _fadeTimer;


   /// <summary>
   /// Temporary color instance, used for manipulation.
   /// </summary>
   private Color _color;


   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   public void Awake()
   {
      if(Target == null)
      {
         // Target must resolve here; without a SpriteRenderer on this object the next line throws.
         Target = GetComponent<SpriteRenderer>();
      }

      // The color is captured once, so RGB changes made to the sprite later are overwritten by
      // this copy during a fade.
      _color = Target.color;
      _fadeTimer = new ccTimer();
      _fadeTimer.Completed += (timer) => 
      {
         // Visibility changes only when a fade completes; a positive direction means visible.
         IsVisible = Direction > 0 ? true : false;
         Completed.Raise(this);
      };

      // Assumed visible at start, regardless of the sprite's current alpha.
      IsVisible = true;
   }



   public void Update()
   {
      if(_fadeTimer.IsActive)
      {
         _fadeTimer.Update();

         if(Direction > 0) 
         {
            // Fading in maps timer progress directly to alpha; fading out uses 1 minus it.
            _color.a = _fadeTimer.Progress;
         }
         else 
         {
            _color.a = (1 - _fadeTimer.Progress);
         }

         Target.color = _color;
      }
   }



   public void Play(int direction)
   {
      // Zero is treated like a fade-out, since only values above 0 count as fading in.
      Direction = direction;
      _fadeTimer.Start(Duration);
   }


   public void FadeIn()
   {
      Play(1);
   }


   public void FadeOut()
   {
      Play(-1);
   }
}
