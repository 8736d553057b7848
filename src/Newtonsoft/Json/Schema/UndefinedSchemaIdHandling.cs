namespace Newtonsoft.Json.Schema
{
  /// <summary>
  /// How a schema that has no id is identified.
  /// </summary>
  public enum UndefinedSchemaIdHandling
  {
    None,
    UseTypeName,
    UseAssemblyQualifiedName
  }
}
