using System.IO;

namespace BranoRex.Torpedo2.TMObjectModel.Interfaces
{
    /// <summary>
    /// Torpedo Plugin interface to Export an external file format.
    /// </summary>
    public interface IThreatModelExport : IThreatModelPlugin
    {
        // Export the given threat model to the output file
        // in the external format.
        bool Export(Stream outputFile, ThreatModel currentTM);
    }
}
