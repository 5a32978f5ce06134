using System.IO;

namespace BranoRex.Torpedo2.Plugins.Import
{
	/// <summary>
	/// The stylesheets that ship inside the plug-in as embedded resources.
	/// </summary>
	internal class SDMImportResources
	{
		/// <summary>
		/// The stylesheet that turns a deployment report into Component elements.
		/// </summary>
		internal static string VSTA_Import
		{
			get
			{
				using (Stream s = typeof(SDMImportResources).Assembly.GetManifestResourceStream("VSTA_Import.xslt"))
				using (StreamReader r = new StreamReader(s))
					return r.ReadToEnd();
			}
		}
	}
}
