// Stand-in for the work-item server's client library: the work item store, its projects and work
// item types, and work items. A team project is a subfolder of the collection's folder, and each
// saved work item is one XML file there with its type, title, description and number.
using System;
using System.IO;
using System.Xml;
using Microsoft.TeamFoundation.Client;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class WorkItemStore
    {
        private readonly TfsTeamProjectCollection collection;

        public WorkItemStore(TfsTeamProjectCollection collection)
        {
            this.collection = collection;
        }

        public ProjectCollection Projects
        {
            get { return new ProjectCollection(collection); }
        }
    }

    public class ProjectCollection
    {
        private readonly TfsTeamProjectCollection collection;

        internal ProjectCollection(TfsTeamProjectCollection collection)
        {
            this.collection = collection;
        }

        /// <summary>
        /// The team project of that name; an unknown project is refused.
        /// </summary>
        public Project this[string projectName]
        {
            get
            {
                string folder = Path.Combine(collection.Folder, projectName);
                if (projectName.Length == 0 || !Directory.Exists(folder))
                    throw new ArgumentException("The team project " + projectName + " does not exist or you do not have access to it.");
                return new Project(folder);
            }
        }
    }

    public class Project
    {
        private readonly string folder;

        internal Project(string folder)
        {
            this.folder = folder;
        }

        internal string Folder
        {
            get { return folder; }
        }

        public WorkItemTypeCollection WorkItemTypes
        {
            get { return new WorkItemTypeCollection(this); }
        }
    }

    public class WorkItemTypeCollection
    {
        private readonly Project project;

        internal WorkItemTypeCollection(Project project)
        {
            this.project = project;
        }

        public WorkItemType this[string typeName]
        {
            get { return new WorkItemType(typeName, project); }
        }
    }

    public class WorkItemType
    {
        internal WorkItemType(string name, Project project)
        {
            Name = name;
            Project = project;
        }

        internal string Name { get; private set; }

        internal Project Project { get; private set; }
    }

    public class WorkItem
    {
        private readonly WorkItemType type;

        public WorkItem(WorkItemType type)
        {
            this.type = type;
            Title = "";
            Description = "";
        }

        private int Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Writes the work item to its project's folder under the next free number.
        /// </summary>
        public void Save()
        {
            if (Id == 0)
            {
                int last = 0;
                foreach (string file in Directory.GetFiles(type.Project.Folder, "*.xml"))
                {
                    int n;
                    if (int.TryParse(Path.GetFileNameWithoutExtension(file), out n) && n > last)
                        last = n;
                }
                Id = last + 1;
            }
            XmlDocument doc = new XmlDocument();
            XmlElement item = doc.CreateElement("WorkItem");
            item.SetAttribute("Id", Id.ToString());
            item.SetAttribute("Type", type.Name);
            item.AppendChild(doc.CreateElement("Title")).InnerText = Title;
            item.AppendChild(doc.CreateElement("Description")).InnerText = Description;
            doc.AppendChild(item);
            doc.Save(Path.Combine(type.Project.Folder, Id + ".xml"));
        }
    }
}
