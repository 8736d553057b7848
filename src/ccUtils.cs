using UnityEngine;

/// <summary>
/// Provides shortcut and convenience methods for common issues that duplicate, for instance: sentence pluralization, string pluralization, comparison of color objects.
/// </summary>
/// <remarks>
/// Changes:
/// 1.0.0.17 - Added pluralization methods, with the purpose of avoiding duplicate code (e.g. n<parameter name="term"/>s).
/// </remarks>>
public static class ccUtils  
{
   //------------------------------------------------------------------------+
   // PUBLIC STATIC METHODS                                                  |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Sets visibility state of the specified <paramref name="c"/> object. Visibility in this case is done by
   /// scaling the objects at run-time to fully visible if <paramref name="isVisible"/> is true, and to zero
   /// (i.e. invisible) if <paramref name="isVisible"/> is false.
   /// </summary>
   /// <param name="c">
   /// Component to control visibility to.
   /// </param>
   /// <param name="isVisible">
   /// Controls whether the subject will be visible or not.
   /// </param>
   public static void SetVisibility(Component c, bool isVisible)
   {
      // c must not be null; its GameObject is what gets scaled.
      SetVisibility(c.gameObject, isVisible);
   }
   
   
   /// <summary>
   /// Sets visibility state of the specified <paramref name="obj"/>.
   /// </summary>
   /// <param name="obj">
   /// Object to control visibility to.
   /// </param>
   /// <param name="isVisible">
   /// Controls whether the subject will be visible or not.
   /// </param>
   public static void SetVisibility(GameObject obj, bool isVisible)
   {
      // Showing always sets scale to exactly (1,1,1), discarding any earlier scale, such as one
      // set by a tween.
      obj.transform.localScale = isVisible ? Vector3.one : Vector3.zero;
   }
   

   /// <summary>
   /// Hides object by setting its scale to <see cref="Vector3.zero"/>. Supports hiding objects that have been tweened, scaled or otherwise
   /// set to visible (when their scale is other than zero).
   /// </summary>
   /// <param name="obj">
   /// Object instance to hide.
   /// </param>
   public static void Hide(GameObject obj)
   {
      SetVisibility(obj, false);
   }
   

   /// <summary>
   /// Shows object by setting its scale to <see cref="Vector3.one"/>. Supports showing objects that have been tweened, scaled or otherwise
   /// set to visible (when their scale is other than zero).
   /// </summary>
   /// <param name="obj">
   /// Object instance to show.
   /// </param>
   public static void Show(GameObject obj)
   {
      SetVisibility(obj, true);
   }

   
   public static void Hide(Component c)
   {
      Hide(c.gameObject);
   }
   
   
   public static void Show(Component c)
   {
      Show(c.gameObject);
   }


   /// <summary>
   /// Introduced in 1.0.0.17, to avoid duplicate code, transforms a term <paramref name="term"/> into its pluralized equivalent,
   /// based on <parameter name="value"/>. 
   /// 
   /// For instance:
   /// 
   /// Pluralize(0, "apple")  --> "0 apples".
   /// Pluralize(1, "item") --> "1 item".
   /// Pluralize(1, "plural") --> "1 plural"
   /// Pluralize(2, "people") --> "2 peoples"
   /// </summary>
   /// <param name="value">
   /// Term numeric value.
   /// </param>
   /// <param name="term">
   /// Term to be pluralized.
   /// </param>
   /// <return>
   /// Pluralized term, as string instance.
   /// </return>
   public static string Pluralize(int value, string term)
   {
      // A null format makes the base overload fall back to plain ToString.
      return Pluralize(value, term, null);
   }


   /// <summary>
   /// Convenience/collapsed version of <see cref="Pluralize(int, string)"/>, with <paramref name="format"/> support.
   /// </summary>
   /// <param name="value">
   /// Term numeric value.
   /// </param>
   /// <param name="term">
   /// Term to be transformed.
   /// </param>
   /// <param name="format">
   /// Any numberic format on <paramref name="value"/>, e.g. N1 or F1 (1 decimal place) or N2 / F2 (2 decimal places).
   /// </param>
   /// <seealso cref="http://msdn.microsoft.com/en-us/library/dwhawy9k%28v=vs.110%29.aspx"/>
   public static string Pluralize(int value, string term, string format)
   {
      // The default suffix is "s": Pluralize(2, "apple") gives "2 apples".
      return Pluralize(value, term, "s", format);
   }
   



   /// <summary>
   /// Base counterpart to <see cref="Pluralize(int, string)"/> and <see cref="Pluralize(int, string, string)"/>, which includes
   /// extremely dynamic and flexible options for pluralizing a specified term.
   /// </summary>
   /// <param name="value">
   /// Term numeric value. You should make sure that a value of less than one (1) must not be submitted.
   /// </param>
   /// <param name="term">
   /// The string to be pluralized; it should be submitted in singular form, since it will be pluluralized
   /// automatically by the method. [Example: Index]
   /// </param>
   /// <param name="plural">
   /// A string to append to the term should its value be other than one (1). [Example: es]
   /// </param>
   /// <param name="format">
   /// Specifies the format to be used by the <paramref name="value"/> string representation. If format is empty or null, "ToString()" is used to represent value as string.  
   /// </param>
   /// <returns>
   /// Pluralized string: the formatted <paramref name="value"/>, followed by <paramref name="term"/>, with <paramref name="plural"/> appended
   /// unless <paramref name="value"/> is 1.
   /// </returns>
   /// <example>
   /// Pluralize(1, "word") --> "1 word"
   /// Pluralize(2, "number") --> "2 numbers"
   /// </example>
   public static string Pluralize(int value, string term, string plural, string format)
   {
      if(string.IsNullOrEmpty(format)) 
      {
         // Only exactly 1 keeps the singular form. Zero and negatives take the suffix, so (-1,
         // "item") gives "-1 items". The suffix is appended verbatim, so irregular plurals need a
         // different term.
         return ((value == 0) ? "0" : value.ToString()) + " " + term + ((value == 1) ? string.Empty : plural);
      }
      else
      {
         // Zero ignores the format and prints "0"; other values use it. (1500, "point", "s", "N0")
         // gives "1,500 points" under an English culture.
         return ((value == 0) ? "0" : value.ToString(format)) + " " + term + ((value == 1) ? string.Empty : plural);
      }
   }



   /// <summary>
   /// Convenience wrapper that only concatenates plural sequence strings (without a potential numeric value), and
   /// returns "term+s" or "term" depending on value.
   /// </summary>
   /// <param name="value">
   /// Term numeric value.
   /// </param>
   /// <param name="term">
   /// Term string.
   /// </param>
   /// <param name="plural">
   /// Plural sequence string.
   /// </param>
   /// <returns>
   /// Pluralized string in "term+s" or "term" format.
   /// </returns>
   public static string GetPlural(int value, string term, string plural)
   {
      // Same singular rule without the number: (1, "life", "s") gives "life", and (2, "life", "s")
      // gives "lifes".
      return term + ((value == 1) ? string.Empty : plural);
   }
   


   /// <summary>
   /// Retrieves the 2-character suffix for number <paramref name="value"/>, which corresponds to the number's last digit.
   /// </summary>
   /// <example>
   /// GetSuffix(1) -> "st"
   /// GetSuffix(2) -> "nd"
   /// GetSuffix(3) -> "rd"
   /// GetSuffix(100) -> "th"
   /// GetSuffix(1234) -> "th"
   /// </example>
   /// <param name="value"></param>
   /// <returns>
   /// A 2-character strings, ranging from "th" for values ending all digits but 1, 2 and 3, and as appropriate based on the rules
   /// of the English language, for values ending in 1, 2 or 3.
   /// </returns>
   public static string GetSuffix(int value)
   {
      // Both remainders keep the sign of value, so negative numbers fall through to "th": -1 gives
      // "th".
      int digit = value % 10;
      int lastTwoDigits = value % 100;

      // Endings 11, 12 and 13 take "th" before the last-digit rule applies: 21 gives "st", but 112
      // gives "th".
      if(lastTwoDigits >= 11 && lastTwoDigits <= 13) { return "th"; }

      if(digit == 1) { return "st"; }
      if(digit == 2) { return "nd"; }
      if(digit == 3) { return "rd"; }

      return "th";
   }


   /// <summary>
   /// Compares the similarity of two color objects and asserts whether they are similar to a specified total difference threshold. Alpha channels 
   /// are not taken into account when comparing colors. Their similarity is determined through the total difference of their RGB channels, and their
   /// specified target threshold.
   /// </summary>
   /// <remarks>
   /// Although this method is convenient for small threshold, it does not yield the expected performance for distinguishing near-colors, due
   /// to the way that it computes the three RGB channels of the color space. For that reason, there are plans to change this implementation
   /// with a more restrictive comparison method.
   /// </remarks>
   public static bool IsSimilar(Color c1, Color c2, float threshold)
   {
      // Compares only r, g and b; alpha is ignored.
      var delta1 = Mathf.Abs(c1.r - c2.r);
      var delta2 = Mathf.Abs(c1.g - c2.g);
      var delta3 = Mathf.Abs(c1.b - c2.b);

      // The sum of channel differences ranges from 0 to 3 and uses a strict less-than. (1,0,0)
      // against (0.9,0.1,0) sums to 0.2: similar for threshold 0.25, not for 0.15. A threshold of
      // 0 or below never matches, not even identical colors.
      return delta1 + delta2 + delta3 < threshold;
   }
}
