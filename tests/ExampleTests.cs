/*
 * Runs Example.Program.Main through Host.Run on a model saved to a temp file, and checks what it
 * prints and the exit code it returns. Valid report arguments are expected to return 0 with the
 * XHTML page on the console, and bad ones to return 1 with usage text or the reason.
 */
using System.IO;
using System.Text;
using Xunit;

namespace BranoRex.Torpedo2.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ReportWritesThePageOfASavedModel()
        {
            string model = Host.TempFile("model.xml");
            // The model is written as UTF-16, matching the encoding that XmlSerializer declares
            // when it writes to a StringWriter.
            File.WriteAllText(model, Models.Save(new Models().Tm), Encoding.Unicode);
            string output;

            // "dacm" selects the data access matrix page.
            Assert.Equal(0, Host.Run(out output, "report", "dacm", model));
            Assert.StartsWith("<?xml version='1.0' encoding='utf-8'?><html>", output);
            Assert.Contains("<td width='120'>Customer</td>", output);

            // The profile report takes an item name as a fourth argument; Order Page is an object,
            // not a component.
            Assert.Equal(0, Host.Run(out output, "report", "profile", model, "Order Page"));
            Assert.Contains("<b>Component Name:</b></td><td>Order Page</td>", output);
        }

        [Fact]
        public void WrongArgumentsPrintUsageOrTheReason()
        {
            string model = Host.TempFile("model.xml");
            File.WriteAllText(model, Models.Save(new Models().Tm), Encoding.Unicode);
            string output;

            // "matrix" is not an accepted report kind, so the usage text is printed.
            Assert.Equal(1, Host.Run(out output, "report", "matrix", model));
            Assert.StartsWith("usage:", output);
            Assert.Equal(1, Host.Run(out output));
            Assert.StartsWith("usage:", output);
            Assert.Equal(1, Host.Run(out output, "report", "profile", model, "Nothing"));
            Assert.Contains("no component or object named Nothing", output);
        }
    }
}
