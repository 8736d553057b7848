using UnityEngine;

/// <summary>
/// Provides a variable based mechanism of aligning game objects both horizontally and vertically in an orthogonal camera setup.
/// The alignment is either performed on start-up (<seealso cref="Start()"/>), or on-demand, any time <see cref="RefreshAlignment"/> 
/// is invoked.
/// </summary>
public class ccLayoutHelper : MonoBehaviour 
{
   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Takeover game object to be repositioned, which will be aligned against the specified <paramref name="Camera"/>
   /// using their absolute positions (<see cref="Transform.position"/>) and a few more variables which specify
   /// the object's offset from camera borders.
   /// </summary>
   public Transform Target;



   /// <summary>
   /// The camera against which the <paramref name="Target"/> will be positioned.
   /// </summary>
   public Camera Camera;



   /// <summary>
   /// Horizontal alignment type, against specified <paramref name="Camera"/>.
   /// </summary>
   /// <see cref="ccHorizontalAlignment"/>
   public ccHorizontalAlignment HorizontalAlignment;



   /// <summary>
   /// Offset from its vertical border, relative to the camera's height. If set to 0, which is the default value,
   /// <see cref="PixelY"/> will be considered for Y-axis positioning, from the <seealso cref="VerticalAlignment"/> value.
   /// </summary>
   public float RelativeY;



   /// <summary>
   /// Object length units (in pixels) to be offset from its horizontal border. If <see cref="RelativeX"/> is set to 0,
   /// which is the default value, this will be considered for X-axis positioning, from the <seealso cref="HorizontalAlignment"/> value.
   /// </summary>
   /// <remarks>
   /// Since 1.0.0.10.
   /// </remarks>
   public int    PixelX;


   /// <summary>
   /// Vertical alignment type, against specified <paramref name="Camera"/>.
   /// </summary>
   /// <see cref="ccVerticalAlignment"/>
   public ccVerticalAlignment VerticalAlignment;



   /// <summary>
   /// Offset from its horizontal border, relative to the camera's width. If set to 0, which is the default value,
   /// <see cref="PixelX"/> will be considered for X-axis positioning, from the <seealso cref="HorizontalAlignment"/> value.
   /// </summary>
   public float RelativeX;


   /// <summary>
   /// Object length units (in pixels) to be offset from its vertical border. If <see cref="RelativeY"/> is set to 0,
   /// which is the default value, this will be considered for Y-axis positioning, from the <seealso cref="VerticalAlignment"/> value.
   /// </summary>
   /// <remarks>
   /// Since 1.0.0.10.
   /// </remarks>
   public int    PixelY;
   


   /// <summary>
   /// Asset shape scale. Introduced for helping shape asset scale with aspect ratio.
   /// </summary>
   public float ScaleRatio = 1.0f;


   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Aligns <paramref name="Target"/> against <paramref name="Camera"/>, both of which cannot be null
   /// and will be assigned to a default value, during run-time, in this method.
   /// </summary>
   public void Start()
   {
      // A missing Target defaults to this object's transform.
      if(Target == null)
      {
         Target = transform;
      }

      if(Camera == null)
      {
         // Falls back to Camera.main, which is null when no camera carries the MainCamera tag.
         Camera = Camera.main;
      }

      // With both alignments None the target keeps its position unless RefreshAlignment is called
      // directly.
      if(HorizontalAlignment != ccHorizontalAlignment.None || VerticalAlignment != ccVerticalAlignment.None) 
      {
         RefreshAlignment();
      }
   }



   /// <summary>
   /// Updates <paramref name="Target"/>'s position according to current <paramref name="Camera"/> geometrical properties. Note that this method processes information on demand.
   /// </summary>
   /// <remarks>
   /// This method is public because we do not want to place an Update() call to the object, in cases where we just need a geometrically 
   /// correct setup, and not a dynamic one per se.
   /// </remarks>
   public void RefreshAlignment()
   {
      float width    = Screen.width;
      float height   = Screen.height;
      
      // orthographicSize is half the view height in world units. h is the half width: size 5 on a
      // 1920x1080 screen gives h = 5 * 1920 / 1080 ≈ 8.89.
      float v        = Camera.orthographicSize;
      // Uses the full screen's aspect, not the camera's viewport rect.
      float h        = v * width / height;

      float cX       = Camera.transform.position.x;
      float cY       = Camera.transform.position.y;

      // Pixel offsets are divided by 2 * ScaleRatio, so PixelX 100 with ScaleRatio 1 moves the
      // target 50 world units.
      float scale    = 2.0f * ScaleRatio;

      // An axis left at None keeps 0 here, so its offset is measured from world 0, not from the
      // camera.
      float alignX = 0;
      float alignY = 0;

      float offset = 0;

      // topmost ortho camera volume edge calculation
      switch (HorizontalAlignment)
      {
      case ccHorizontalAlignment.Left:
         alignX = cX - h;
         break;

      case ccHorizontalAlignment.Center:
         alignX = cX;
         break;

      case ccHorizontalAlignment.Right:
         alignX = cX + h;
         break;
      }
      
      switch (VerticalAlignment)
      {
      case ccVerticalAlignment.Bottom:
         alignY = cY - v;
         break;
   
      case ccVerticalAlignment.Center:
         alignY = cY;
         break;

      case ccVerticalAlignment.Top:
         alignY = cY + v;
         break;   
      }
      
      Vector3 pos = Target.transform.position;

      // Exactly 0 selects the pixel offset; any other value takes precedence. Relative offsets are
      // fractions of the full width: RelativeX 0.1 with h 8.89 adds 1.78.
      if(RelativeX != 0) 
      {
         offset = h * RelativeX * 2;
         pos.x = alignX + offset;
      }
      else
      {
         pos.x = alignX + PixelX / scale;
      }
      
      if(RelativeY != 0) 
      {
         offset = v * RelativeY * 2;
         pos.y = alignY + offset;
      }
      else
      {
         pos.y = alignY + PixelY / scale;
      }

      // Only x and y are replaced; z keeps its value.
      Target.transform.position = pos;
   }
}
