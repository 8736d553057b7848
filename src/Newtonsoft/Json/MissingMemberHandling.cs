namespace Newtonsoft.Json
{
  /// <summary>
  /// What happens when the JSON has a member the target type lacks.
  /// </summary>
  public enum MissingMemberHandling
  {
    Ignore,
    Error
  }
}
