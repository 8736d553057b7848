using System;

namespace Newtonsoft.Json
{
  /// <summary>
  /// Flags on sequential values, so All equals 3, which is Objects OR Arrays.
  /// </summary>
  [Flags]
  public enum PreserveReferencesHandling
  {
    None,
    Objects,
    Arrays,
    All
  }
}
