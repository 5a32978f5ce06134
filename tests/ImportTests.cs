/*
 * Tests the two import plugins. The deployment report plugin runs through the "import" command and
 * turns each system into a component. The version one plugin is called directly and must return a
 * model whose references point at the same instances. The plugins differ on bad input: the first
 * throws XmlException, while the second returns null.
 */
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
        private const string V1Plugin = "BranoRex.Torpedo2.TMImport.dll";

        /// <summary>
        /// Loads the dll through PluginLoader and casts the result to the import interface.
        /// </summary>
        private static IThreatModelImport Plugin(string dll)
        {
            return (IThreatModelImport)new PluginLoader.PluginLoader().LoadImportExportPlugin(Host.Beside(dll));
        }

        [Fact]
        public void DeploymentReportImportsOneComponentPerSystem()
        {
            string model = Host.TempFile("model.xml");
            string output;
            // Arguments are the plugin, the input file and the path where the converted model is
            // saved.
            Assert.Equal(0, Host.Run(out output, "import", Host.Beside(SdmPlugin), Host.Beside("data/deployment.xml"), model));

            ThreatModel tm = Models.Load(File.ReadAllText(model));
            Component[] components = tm.ApplicationDecompositionGroup.ComponentsGroup.Collection.Cast<Component>().ToArray();
            // Components keep the order of the systems in the report.
            Assert.Equal(new[] { "OrdersDb", "Shop", "Payments", "Batch" }, components.Select(c => c.Name));
            Assert.Equal(new[] { "Database", "Website", "Web Service", "Other" }, components.Select(c => c.Type));
            // Each component's description is set to its name.
            Assert.All(components, c => Assert.Equal(c.Name, c.Description));

            // The imported model must also load and render in the component matrix report.
            Assert.Equal(0, Host.Run(out output, "report", "cacm", model));
            Assert.Contains("<td class='componentElements'>Payments</td>", output);
        }

        [Fact]
        public void DeploymentReportThatIsNotXmlThrows()
        {
            IThreatModelImport plugin = Plugin(SdmPlugin);
            // Input that is not XML makes this plugin throw rather than return null.
            Assert.Throws<XmlException>(() => plugin.Import(new MemoryStream(Encoding.UTF8.GetBytes("not a report"))));
        }

        [Fact]
        public void VersionOneFileImportsWithItsReferencesLinked()
        {
            ThreatModel tm;
            // The stream is closed once Import returns.
            using (FileStream input = File.OpenRead(Host.Beside("data/shop.atm")))
                tm = Plugin(V1Plugin).Import(input);

            UserRole customer = (UserRole)tm.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection[0];
            Component site = (Component)tm.ApplicationDecompositionGroup.ComponentsGroup.Collection[0];
            Call call = (Call)((ApplicationUseCase)tm.ApplicationUseCasesGroup.Collection[0]).Calls[0];
            IntegrityThreat threat = (IntegrityThreat)tm.Threats.IntegrityThreats.Collection[0];
            Assert.Equal("Customer", customer.Name);
            // Assert.Same checks that references resolve to the very instances in the model, not
            // to equal copies.
            Assert.Same(customer, site.Roles[0]);
            Assert.Same(customer, call.Caller);
            Assert.Same(site, call.Component);
            Assert.Same(call, threat.Call);
            Assert.Equal(EnumImpact.High, threat.Impact);
        }

        [Fact]
        public void VersionOneImportOfAnotherFileReturnsNull()
        {
            // Well-formed XML of another shape and text that is not XML both yield null from this
            // plugin.
            Assert.Null(Plugin(V1Plugin).Import(new MemoryStream(Encoding.UTF8.GetBytes("<Report><Name>x</Name></Report>"))));
            Assert.Null(Plugin(V1Plugin).Import(new MemoryStream(Encoding.UTF8.GetBytes("not xml"))));
        }
    }
}
