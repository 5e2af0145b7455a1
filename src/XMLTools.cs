using System.Xml;

/// <summary>
/// Small helpers for reading XML nodes.
/// </summary>
public static class XMLTools
{
	/// <summary>
	/// The attribute's value, or string.Empty when the node has no such attribute.
	/// </summary>
	public static string GetAttributeString(XmlNode node, string attribute)
	{
		XmlAttribute attr = node.Attributes[attribute];
		return attr != null ? attr.Value : string.Empty;
	}
}
