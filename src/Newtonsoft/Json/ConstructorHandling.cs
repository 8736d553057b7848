namespace Newtonsoft.Json
{
  /// <summary>
  /// Decides whether a non-public default constructor may be used.
  /// </summary>
  public enum ConstructorHandling
  {
    Default,
    AllowNonPublicDefaultConstructor
  }
}
