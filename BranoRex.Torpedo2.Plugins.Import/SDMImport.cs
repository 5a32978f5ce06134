using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;

namespace BranoRex.Torpedo2.Plugins.Import
{
	/// <summary>
	/// This plug-in should be able to import a Visual Studio 2005 Team Edition Architecture Edition
	/// Deployment System Report.
	/// </summary>
	public class SDMImport : MarshalByRefObject, IThreatModelImport, IThreatModelPlugin
	{
		#region IThreatModelPlugin Members

		/// <summary>
		/// Use an XSL file to Import from a Deployment Report.
		/// </summary>
		ThreatModel IThreatModelImport.Import(Stream inputFile) {
			// Builds a new threat model from a deployment report stream; it adds only components
			// and fills nothing else.
			try
			{
				//Create a ThreatModel Object and add the Diagrams to it.		
				ThreatModel myThreatModel = new ThreatModel();
				
				//First we need to load and transform
				//the Deployment Diagram to the right File Format.
				XmlTextReader xsdRaw = new XmlTextReader(inputFile);
				// With no resolver, DTDs or entities the report refers to are not fetched from
				// disk or network while reading.
				xsdRaw.XmlResolver = null;
				
				//disable the namespaces since we don't need them
				xsdRaw.Namespaces = false;

				//load the transform for xslt transformation
				XslCompiledTransform xslt = new XslCompiledTransform();
				StringReader xsltSR = new StringReader(SDMImportResources.VSTA_Import);

				// The stylesheet comes from embedded resources, so the import needs no file beside
				// the plug-in.
				xslt.Load(new XmlTextReader(xsltSR));

				//transform the xml file
				MemoryStream outputStream = new MemoryStream();
				// No XSLT arguments are passed, so the stylesheet gets only the report itself.
				xslt.Transform(xsdRaw,null,outputStream);
				
				xslt = null;
				xsdRaw.Close();
				xsdRaw = null;

				XmlDocument xsdTransformed = new XmlDocument();
				// The transformed text is loaded with no resolver either, so it also cannot pull
				// in outside resources.
				xsdTransformed.XmlResolver = null;
				
				/*
				 * cut the XML header, because of model deserialization
				 * the objects have defined namespaces 
				 */
				string raw = Encoding.UTF8.GetString(outputStream.GetBuffer(), 3, (int)outputStream.Length - 3);
				// The second child node of the document is read as the root below, so the header
				// cut above must leave that layout in place.
				xsdTransformed.LoadXml(raw);
				outputStream.Close();
				outputStream = null;

				//Get Components
				foreach (XmlNode systemModel in xsdTransformed.ChildNodes[1])
				{
					// Nodes other than Component elements are skipped without notice.
					if( systemModel.Name == "Component" ) 
					{
						Component currentComponent = new Component();
						// A Component without a Name attribute throws here and stops the whole
						// import.
						currentComponent.Name = systemModel.Attributes["Name"].Value;
						currentComponent.Description = currentComponent.Name;

						// Extends must be present and match exactly, case included; any value not
						// listed becomes "Other".
						switch(systemModel.Attributes["Extends"].Value)
						{
							case "Microsoft_Database:Database":
								currentComponent.Type = "Database";
								break;

							case "Microsoft_WebApplication:WebApplication":
								currentComponent.Type = "Website";
								break;
							case "Microsoft_WebApplication:ExternalWebService":
								currentComponent.Type = "Web Service";
								break;
							default:
								currentComponent.Type = "Other";
								break;
						}
						myThreatModel.ApplicationDecompositionGroup.ComponentsGroup.Add(currentComponent);	
					}
				}
					
				xsdTransformed = null;

				return myThreatModel;
			}
			catch (Exception ex){
				throw ex;
			}
		}

		/// <summary>
		/// Standard File extension for Deployment Reports
		/// </summary>
		string IThreatModelPlugin.FileExtension {
			get {return "xml";}
		}

		/// <summary>
		/// Description for Deployment Report Files.
		/// </summary>
		string IThreatModelPlugin.FileTypeDescription {
			get {return "Visual Studio Team Systems Deployment Report";}
		}

		/// <summary>
		/// Title Property
		/// </summary>
		string IThreatModelPlugin.Title {
			get {return "Import from Team Systems Deployment Report";}
		}

		/// <summary>
		/// Description Property.
		/// </summary>
		string IThreatModelPlugin.Description {
			get {return "Import data from a System Deployement Report file created in Visual Studio 2005 Team Edition for Software Architects.";}
		}

		/// <summary>
		/// Author of this Import Plug In.
		/// </summary>
		string IThreatModelPlugin.Author {
			get {return "Contoso Employee";}
		}

		/// <summary>
		/// For internal display Only.
		/// </summary>
		string IThreatModelPlugin.Company {
			get {return "Contoso";}
		}

		/// <summary>
		/// Always show file UI.
		/// </summary>
		bool IThreatModelPlugin.ShowFileUI {
			get {return true;}
		}
		#endregion
	}
}
