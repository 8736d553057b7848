using System;


namespace Newtonsoft.Json.Converters
{
	/// <summary>
	/// XML declaration node that exposes version, encoding and standalone.
	/// </summary>
	internal interface IXmlDeclaration : IXmlNode
  {
    string Version { get; }
    string Encoding { get; set; }
    string Standalone { get; set; }
  }
}
