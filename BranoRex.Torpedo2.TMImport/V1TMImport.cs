/*
 * Converts a version 1.0 threat model stream into a ThreatModel. An embedded XSLT first rewrites
 * the input XML into the layout the serializer expects, and the result is buffered in memory. The
 * buffer then has its leading byte-order mark stripped, is deserialized, and has its GUID
 * references resolved. The remaining members are fixed plugin metadata describing the accepted
 * .atm file type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;
using BranoRex.Torpedo2.TMObjectModel;
using System.Xml.Xsl;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMImport
{
    public class V1TMImport : MarshalByRefObject, IThreatModelImport, IThreatModelPlugin

    {
        private string mXSLTFile = "";

        public string XSLTFile
        {
            get { return this.mXSLTFile; }
            set { this.mXSLTFile = value; }
        }

        public ThreatModel Import(Stream inputFile)
        {
            MemoryStream outfile = null;          // contains output (resultant) file
            ThreatModel tm = new ThreatModel();       // threat model to be returned

            try
            {
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                XmlTextReader xmlReader = new XmlTextReader(inputFile);   // wrap XML file reader.
                // Prefixed names are read literally instead of being resolved to namespaces, and
                // with no resolver, external DTDs or entities are not fetched.
                xmlReader.Namespaces = false;
                xmlReader.XmlResolver = null;

                writerSettings.OmitXmlDeclaration = false;
                writerSettings.Indent = true;
                writerSettings.NewLineChars = System.Environment.NewLine;
                writerSettings.Encoding = Encoding.UTF8;

                // Prepare to read Version 1.0 XSL
                StringReader strReader = new StringReader(V1TMImportResources.V1TMImport);
                xslTransform.Load(new XmlTextReader(strReader));

                // Export version 1.0 XML
                outfile = new MemoryStream();
                // Because Encoding.UTF8 carries a preamble, the writer emits a byte-order mark
                // ahead of the XML declaration.
                XmlWriter writer = XmlWriter.Create(outfile, writerSettings);
                xslTransform.Transform(xmlReader, null, writer);

                xslTransform = null;
                // GetBuffer can return more bytes than were written, so only the first Length
                // bytes are decoded.
                string output = Encoding.UTF8.GetString(outfile.GetBuffer(), 0, (int)outfile.Length);
                // Drops the decoded byte-order mark character; GetBytes below does not add it
                // back, so the serializer sees the declaration first.
                output = output.Remove(0, 1);
                outfile.Close();

                outfile = null;

                outfile = new MemoryStream(Encoding.UTF8.GetBytes(output));
                XmlSerializer serializer = new XmlSerializer(typeof(ThreatModel));
                // If the XML does not yield a ThreatModel, tm is null and resolveGuids throws,
                // which the catch turns into a null result.
                tm = serializer.Deserialize(outfile) as ThreatModel;
                tm.resolveGuids();

                writer = null;
                xmlReader.Close();
                xmlReader = null;
                return tm;
            }
            catch
            {
                // Any failure in reading, transforming or deserializing returns null instead of
                // throwing, so callers must check for null.
                return null;
            }
            finally
            {
                // Closes the second buffer whether the method returned normally or an exception
                // was caught.
                if (outfile != null)
                    outfile.Close();
            }
        }

        public string Author
        {
            get { return "Fabrikam Employee"; }
        }

        public string Company
        {
            get { return "Fabrikam"; }
        }

        public string Description
        {
            get { return "Imports version 1.0 threat models, built using the internal Fabrikam Torpedo tool. Supports file extensions .atm only."; }
        }

        public string FileExtension
        {
            // The extension is given without a leading dot.
            get { return "atm"; }
        }

        public string FileTypeDescription
        {
            get { return "Fabrikam Torpedo Threat Model"; }
        }

        public string Title
        {
            get { return "Import from Version 1.0 Threat Model"; }
        }

        /// <summary>
        /// As an explicit interface implementation, this is reachable only through an
        /// IThreatModelPlugin reference.
        /// </summary>
        bool IThreatModelPlugin.ShowFileUI
        {
            get { return true; }
        }
    }
}
