namespace Newtonsoft.Json.Converters
{
  /// <summary>
  /// How DateTime values are converted to and from XML.
  /// </summary>
  public enum JsonDateTimeSerializationMode
  {
    Local,
    Utc,
    Unspecified,
    RoundtripKind
  }
}
