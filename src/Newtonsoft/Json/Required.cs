namespace Newtonsoft.Json
{
  /// <summary>
  /// How strictly a member must be present and non-null.
  /// </summary>
  public enum Required
  {
    Default,
    AllowNull,
    Always
  }
}
