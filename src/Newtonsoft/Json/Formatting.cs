namespace Newtonsoft.Json
{
  /// <summary>
  /// Whether written JSON is indented.
  /// </summary>
  public enum Formatting
  {
    None,
    Indented
  }
}
