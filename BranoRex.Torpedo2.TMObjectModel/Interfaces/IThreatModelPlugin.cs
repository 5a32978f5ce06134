using System.IO;

namespace BranoRex.Torpedo2.TMObjectModel.Interfaces
{
    /// <summary>
    /// Collection of plugin properties that must be supplied by all import, export, and
    /// risk plugins.
    /// </summary>
    public interface IThreatModelPlugin
    {
        // The file extension that this plugin expects as parameters. 
        // Never include a leading dot.
        string FileExtension { get; }

        // A user-friendly description of the file type for this plugin.
        string FileTypeDescription { get; }

        // A user-friendly title of this plugin.
        string Title { get; }
        
        // A user-friendly description of this plugin.
        string Description { get; }

        // A User-friendly name of this plugin's author.
        string Author { get; }

        // A User-friendly name of this plugin's company.
        string Company { get; }

        // Controls whether a "File..Import" ask for file name will be displayed or not.
        // This should be set to true for an importing or exporting plugin, and to false
        // for a risk-calculating plugin, which can be called before a file has been chosen.
        bool ShowFileUI { get; }
    }
}
