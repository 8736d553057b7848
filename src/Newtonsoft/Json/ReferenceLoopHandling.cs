namespace Newtonsoft.Json
{
  /// <summary>
  /// What to do when a reference loop is found while serializing.
  /// </summary>
  public enum ReferenceLoopHandling
  {
    Error,
    Ignore,
    Serialize
  }
}
