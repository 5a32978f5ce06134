using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;
using Xunit;

namespace BranoRex.Torpedo2.Tests
{
    public class ImportTests
    {
        private const string SdmPlugin = "BranoRex.Torpedo2.Plugins.Import.dll";

        [Fact]
        public void DeploymentReportImportsOneComponentPerSystem()
        {
            string model = Host.TempFile("model.xml");
            string output;
            Assert.Equal(0, Host.Run(out output, "import", Host.Beside(SdmPlugin), Host.Beside("data/deployment.xml"), model));

            ThreatModel tm = Models.Load(File.ReadAllText(model));
            Component[] components = tm.ApplicationDecompositionGroup.ComponentsGroup.Collection.Cast<Component>().ToArray();
            Assert.Equal(new[] { "OrdersDb", "Shop", "Payments", "Batch" }, components.Select(c => c.Name));
            Assert.Equal(new[] { "Database", "Website", "Web Service", "Other" }, components.Select(c => c.Type));
            Assert.All(components, c => Assert.Equal(c.Name, c.Description));

            Assert.Equal(0, Host.Run(out output, "report", "cacm", model));
            Assert.Contains("<td class='componentElements'>Payments</td>", output);
        }

        [Fact]
        public void DeploymentReportThatIsNotXmlThrows()
        {
            IThreatModelImport plugin = (IThreatModelImport)new PluginLoader.PluginLoader().LoadImportExportPlugin(Host.Beside(SdmPlugin));
            Assert.Throws<XmlException>(() => plugin.Import(new MemoryStream(Encoding.UTF8.GetBytes("not a report"))));
        }
    }
}
