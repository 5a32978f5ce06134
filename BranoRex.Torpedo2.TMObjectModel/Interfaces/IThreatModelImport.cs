using System.IO;

namespace BranoRex.Torpedo2.TMObjectModel.Interfaces
{
    /// <summary>
    /// Torpedo Plugin interface to Import an external file format.
    /// </summary>
    public interface IThreatModelImport : IThreatModelPlugin
    {
        // Import an external format file and return its corresponding
        // Torpedo Threat Model.
        ThreatModel Import(Stream inputFile);
    }
}
