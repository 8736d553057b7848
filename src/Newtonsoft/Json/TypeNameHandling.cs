using System;

namespace Newtonsoft.Json
{
  /// <summary>
  /// All combines Objects and Arrays, giving 3, and does not include Auto.
  /// </summary>
  [Flags]
  public enum TypeNameHandling
  {
    None = 0,
    Objects = 1,
    Arrays = 2,
    Auto = 4,
    All = Arrays | Objects
  }
}
