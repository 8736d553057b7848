namespace Newtonsoft.Json
{
  /// <summary>
  /// OptOut serializes members by default, while OptIn serializes only marked ones.
  /// </summary>
  public enum MemberSerialization
  {
    OptOut,
    OptIn
  }
}
