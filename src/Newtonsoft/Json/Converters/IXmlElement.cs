namespace Newtonsoft.Json.Converters
{
	/// <summary>
	/// XML element node that can take attributes and resolve namespace prefixes.
	/// </summary>
	internal interface IXmlElement : IXmlNode
  {
    void SetAttributeNode(IXmlNode attribute);
    string GetPrefixOfNamespace(string namespaceURI);
  }
}
