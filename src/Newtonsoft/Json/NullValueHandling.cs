namespace Newtonsoft.Json
{
  /// <summary>
  /// Whether null members are written.
  /// </summary>
  public enum NullValueHandling
  {
    Include,
    Ignore
  }
}
