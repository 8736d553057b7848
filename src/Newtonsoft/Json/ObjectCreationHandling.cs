namespace Newtonsoft.Json
{
  /// <summary>
  /// Whether existing objects are reused or replaced during deserialization.
  /// </summary>
  public enum ObjectCreationHandling
  {
    Auto,
    Reuse,
    Replace
  }
}
