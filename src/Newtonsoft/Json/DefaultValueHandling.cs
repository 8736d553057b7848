using System;

namespace Newtonsoft.Json
{
  /// <summary>
  /// Flags attribute on sequential values: IgnoreAndPopulate equals Ignore OR Populate, which is 3.
  /// </summary>
  [Flags]
  public enum DefaultValueHandling
  {
    Include,
    Ignore,
    Populate,
    IgnoreAndPopulate
  }
}
