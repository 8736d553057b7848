namespace Newtonsoft.Json
{
  /// <summary>
  /// Position in the source text of a JSON token, when it is available.
  /// </summary>
  public interface IJsonLineInfo
  {
    bool HasLineInfo();
    int LineNumber { get; }
    int LinePosition { get; }
  }
}
