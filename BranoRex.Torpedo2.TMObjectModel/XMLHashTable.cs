/*
 * Stores string pairs in a Dictionary. Through IXmlSerializable it writes them as one Item element
 * per pair, with Key and Value as attributes, inside the element that the serializer opens.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// String keys and values, such as a threat's risk parameters, saved in the model's XML as one
	/// Item element per entry.
	/// </summary>
	[Serializable()]
	public class XMLHashTable : IXmlSerializable
	{
		private Dictionary<string, string> oDictionary = new Dictionary<string, string>();

		public XMLHashTable()
		{
		}

		public Dictionary<string, string> Dictionary
		{
			get { return oDictionary; }
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// IsEmptyElement must be read before ReadStartElement moves past the element, because
			// an empty element has no end tag for ReadEndElement.
			bool blnEmpty = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (blnEmpty)
				return;
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				// A repeated Key overwrites the earlier value, so the last one wins. Skip then
				// moves past the whole Item.
				oDictionary[reader.GetAttribute("Key")] = reader.GetAttribute("Value");
				reader.Skip();
			}
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			foreach (KeyValuePair<string, string> entry in oDictionary)
			{
				writer.WriteStartElement("Item");
				writer.WriteAttributeString("Key", entry.Key);
				writer.WriteAttributeString("Value", entry.Value);
				writer.WriteEndElement();
			}
		}
	}
}
