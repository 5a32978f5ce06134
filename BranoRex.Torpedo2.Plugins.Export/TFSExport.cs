/*
 * Plugin for a threat-model host that reports fixed metadata through the plugin interface and, on
 * export, opens a modal VSExport dialog holding the current threat model. Export reports success
 * once the dialog closes and failure if anything throws.
 */
using System;
#region references
using System.Windows.Forms;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;
using System.IO;
using System.Resources;
#endregion
namespace BranoRex.Torpedo2.Plugins.Export
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets a host in another application domain call this plugin
    /// through a proxy instead of a copy.
    /// </summary>
    public class TFSExport : MarshalByRefObject, IThreatModelExport, IThreatModelPlugin
    {
        #region IThreatModelPlugin Members

        string IThreatModelPlugin.FileExtension
        {
            get {
                return "";
            }
        }

        string IThreatModelPlugin.FileTypeDescription
        {
            get {
                return "";
            }
        }

        string IThreatModelPlugin.Title
        {
            get {
                return "Export as Team Systems Work Items";
            }
        }

        string IThreatModelPlugin.Description
        {
            get {
                return "Export threat model attacks and countermeasures as team foundation server task work items.";
            }
        }

        string IThreatModelPlugin.Author
        {
            get {
                return "Example Corp Employee";
            }
        }

        string IThreatModelPlugin.Company
        {
            get {
                return "Example Corp";
            }
        }

        bool IThreatModelPlugin.ShowFileUI
        {
            get {
                return false;
            }
        }

        #endregion
        #region IThreatModelExport Members

        bool IThreatModelExport.Export(Stream outputFile, BranoRex.Torpedo2.TMObjectModel.ThreatModel currentTM)
        {
            try
            {
                VSExport exportDialog = new VSExport();
                exportDialog.ThreatModel = currentTM;
                // ShowDialog blocks until the user closes the dialog, and its result is not
                // checked, so closing or cancelling still returns true.
                exportDialog.ShowDialog();
                exportDialog.Dispose();
                exportDialog = null;
                return true;
            }
            catch
            {
                // An exception from creating, showing or disposing the dialog is caught here and
                // reported as a false return.
                return false;
            }
        }

        #endregion
    }
}
