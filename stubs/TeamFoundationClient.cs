// Stand-in for the work-item server's client library: a project collection opened by address.
// No work-item server can be had here, so the address names a folder that holds the collection,
// one subfolder for each team project.
using System;
using System.IO;

namespace Microsoft.TeamFoundation.Client
{
    public class TfsTeamProjectCollection
    {
        private readonly string folder;

        /// <summary>
        /// Opens the collection; an address that names no folder is refused, as a server that
        /// can't be reached would be.
        /// </summary>
        public TfsTeamProjectCollection(Uri uri)
        {
            folder = uri.LocalPath;
            if (!Directory.Exists(folder))
                throw new IOException("The work item server at " + uri + " could not be reached.");
        }

        internal string Folder
        {
            get { return folder; }
        }
    }
}
