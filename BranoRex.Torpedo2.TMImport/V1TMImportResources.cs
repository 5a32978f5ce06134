using System.IO;

namespace BranoRex.Torpedo2.TMImport
{
    /// <summary>
    /// The stylesheets that ship inside the plug-in as embedded resources.
    /// </summary>
    internal class V1TMImportResources
    {
        /// <summary>
        /// The stylesheet that turns a version 1.0 model file into the model's XML.
        /// </summary>
        internal static string V1TMImport
        {
            get
            {
                using (Stream s = typeof(V1TMImportResources).Assembly.GetManifestResourceStream("V1TMImport.xslt"))
                using (StreamReader r = new StreamReader(s))
                    return r.ReadToEnd();
            }
        }
    }
}
