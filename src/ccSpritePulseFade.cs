/*
 * Pulses a sprite's alpha every frame along a sine or cosine wave of elapsed time. Awake captures
 * the renderer's starting color, and Update rewrites only its alpha as Center plus Amplitude times
 * the wave.
 */
using UnityEngine;

public class ccSpritePulseFade : MonoBehaviour 
{
   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Determines how fast the pulsating process is.
   /// </summary>
   public float Frequency = 1.0f;


   /// <summary>
   /// Indicates how pronounced the pulsating effect will be.
   /// </summary>
   public float Amplitude = 1.0f;
   public bool UseCosine;
   public SpriteRenderer Target;
   /// <summary>
   /// Alpha midpoint: alpha spans Center ± Amplitude, so the defaults 0.5 ± 1 give -0.5 to 1.5.
   /// </summary>
   public float Center = 0.5f;



   //------------------------------------------------------------------------+
   // VARIABLES: instance                                                    |
   //------------------------------------------------------------------------+
   private Color _color;
   private float _elapsed;



   public void Awake()
   {
      if(Target == null)
      {
         Target = GetComponentInChildren<SpriteRenderer>();
      }

      _color = Target.color;
   }



   public void Update()
   {
      _elapsed += Time.deltaTime;

      if(UseCosine)
      {
         // Frequency is in radians per second, so with Frequency 1 a full cycle takes about 6.28
         // seconds.
         _color.a = Center + Amplitude * Mathf.Cos(Frequency * _elapsed);
      }
      else
      {
         _color.a = Center + Amplitude * Mathf.Sin(Frequency * _elapsed);
      }

      Target.color = _color;
   }
}
