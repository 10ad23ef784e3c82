using System;
using System.Collections.Generic;

namespace BRANELOR.Domain
{
    /// <summary>
    /// A content package: its pages, its sub-projects and its resources.
    /// </summary>
    public class Project
    {
        private Guid id;
        private string title;
        private Guid parentId;
        private int version;
        private Guid defaultProjectItemId;
        private List<ProjectItem> projectItems;
        private List<Project> projects;
        private List<Resource> resources;

        public Project(Guid id, string title, Guid parentId, int version, Guid defaultProjectItemId)
        {
            this.id = id;
            this.title = title;
            this.parentId = parentId;
            this.version = version;
            this.defaultProjectItemId = defaultProjectItemId;
            projectItems = new List<ProjectItem>();
            projects = new List<Project>();
            resources = new List<Resource>();
        }

        public Guid ID
        {
            get { return id; }
        }

        public string Title
        {
            get { return title; }
        }

        public Guid ParentID
        {
            get { return parentId; }
            set { parentId = value; }
        }

        public int Version
        {
            get { return version; }
        }

        public Guid DefaultProjectItemId
        {
            get { return defaultProjectItemId; }
        }

        public List<ProjectItem> ProjectItems
        {
            get { return projectItems; }
        }

        public List<Project> Projects
        {
            get { return projects; }
        }

        public List<Resource> Resources
        {
            get { return resources; }
        }

        /// <summary>
        /// The page that opens when the project is chosen: its first page, or null when it has
        /// none. Pages carry no id, so defaultProjectItemId cannot pick another one.
        /// </summary>
        public ProjectItem GetDefaultProjectItem()
        {
            if (projectItems.Count == 0) return null;
            return projectItems[0];
        }
    }
}
