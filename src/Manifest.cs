/*
 * Keeps the tree of content projects under the content folder and answers navigation questions
 * over each project's nested items. Load either reads a saved manifest.xml listing project ids,
 * titles and nesting, or rebuilds it by scanning each sub-folder's resourcemanifest.xml, linking
 * children to parents and saving the result. Both paths read each project's items from its own
 * folder's resource manifest. Navigation methods find a project by id through AllProjects, then
 * walk its items depth-first, matching by file name. The same item tree can also fill a TreeView.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using BRANELOR.Domain;

namespace BRANELOR
{
    class Manifest
    {
        private const string manifestfilename = "manifest.xml";
        private const string resourcemanifestfilename = "resourcemanifest.xml";
        /// <summary>
        /// Holds only the top-level projects; sub-projects sit in each Project's Projects list, and
        /// AllProjects flattens the tree.
        /// </summary>
        private List<Project> projectList;

        public Manifest()
        {
            projectList = new List<Project>();
        }

        /// <summary>
        /// With reload true, the saved manifest is discarded and the folders are rescanned. With
        /// false, the saved manifest is used if it parses, and a rescan happens only when it is
        /// missing or is malformed XML.
        /// </summary>
        public void Load(bool reload)
        {
            XmlDocument xmlManifest = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities referenced
            // by the file.
            xmlManifest.XmlResolver = null;

            // Cleared first so that a reload or rebuild never adds to the projects of an earlier
            // load.
            projectList.Clear();
            // if we haven't got a manifest then we will need to build a new one
            if (!File.Exists(AppSettings.ContentLocation + manifestfilename)) RebuildFromFileSystem();
            else
            {
                // if we are forcing a reload delete any existing manifest file
                if (reload)
                {
                    try { File.Delete(AppSettings.ContentLocation + manifestfilename); }
                    catch (FileNotFoundException) { }
                    RebuildFromFileSystem();
                }
                else
                {
                    try
                    {
                        xmlManifest.Load(AppSettings.ContentLocation + manifestfilename);
                        // Only XmlException leads to a rebuild. A well-formed manifest with a bad
                        // identifier or version makes LoadProjects throw FormatException, which
                        // propagates out of Load.
                        LoadProjectsFromManifest(xmlManifest);
                    }
                    catch (XmlException) // something wrong with the existing manifest
                    {
                        try { File.Delete(AppSettings.ContentLocation + manifestfilename); }
                        catch (FileNotFoundException) { }
                        RebuildFromFileSystem();
                    }
                }
            }
        }

        public void LoadProjectsFromManifest(XmlDocument xmlManifest)
        {
            // Only projects elements directly under the root are read here; sub-projects come from
            // projects elements nested inside each project. projectList is not cleared, so calling
            // this directly appends to what is already loaded.
            XmlNodeList nodeList = xmlManifest.DocumentElement.ChildNodes;
            foreach (XmlNode node in nodeList)
            {
                if (node.Name == "projects") LoadProjects(node.ChildNodes, Guid.Empty);
            }
        }

        /// <summary>
        /// An unknown id gives a fresh empty list rather than null, so callers can iterate without
        /// a check.
        /// </summary>
        public List<ProjectItem> GetProjectItems(Guid projectId)
        {
            // AllProjects is rebuilt on each access and includes sub-projects, so an id at any
            // depth is found.
            foreach (Project p in AllProjects)
                if (p.ID == projectId) return p.ProjectItems;

            return new List<ProjectItem>();
        }

        public bool HasNext(Guid projectId, string currentfilename)
        {
            foreach (Project p in AllProjects)
            {
                if (p.ID == projectId) return HasNext(p.ProjectItems, currentfilename);
            }
            return false;
        }

        /// <summary>
        /// True only when the item with this file name has children, whose first child comes next,
        /// or has a later sibling in its own list.
        /// </summary>
        private bool HasNext(List<ProjectItem> projectItems, string currentfilename)
        {
            int i = 0;
            foreach (ProjectItem pi in projectItems)
            {
                if (pi.Filename == currentfilename)
                {
                    if (pi.ProjectItems != null && pi.ProjectItems.Count > 0) return true;
                    // i is the position in this list. With 3 items, a match at i 0 or 1 has a
                    // following sibling, but one at i 2 does not.
                    if (i < (projectItems.Count - 1)) return true;
                }

                // The search descends into every item that has children, matched or not, so a file
                // name at any depth is found.
                if (pi.ProjectItems != null && pi.ProjectItems.Count > 0)
                {
                    if (HasNext(pi.ProjectItems, currentfilename)) return true;
                }
                i++;
            }
            return false;
        }

        public bool HasPrevious(Guid projectId, string currentfilename)
        {
            foreach (Project p in AllProjects)
            {
                if (p.ID == projectId) return HasPrevious(p.ProjectItems, currentfilename, 0);
            }
            return false;
        }

        /// <summary>
        /// count is the number of items passed on the way to the match. Trace: A has child A1. For
        /// A1, passing A makes count 1, the nested call meets A1 with count 1 and returns true. For
        /// A itself count is still 0, so the first item reports no predecessor.
        /// </summary>
        private bool HasPrevious(List<ProjectItem> projectItems, string currentfilename, int count)
        {
            foreach (ProjectItem pi in projectItems)
            {
                if (pi.Filename == currentfilename)
                {
                    if (count >= 1) return true;
                }
                else
                {
                    count++;
                    // count is passed by value, so items counted inside a nested call do not raise
                    // it for this list's later siblings.
                    if (pi.ProjectItems != null && pi.ProjectItems.Count > 0)
                    {
                        if (HasPrevious(pi.ProjectItems, currentfilename, count)) return true;
                    }
                }
            }
            return false;
        }

        public ProjectItem GetNext(Guid projectId, string currentfilename)
        {
            foreach (Project p in AllProjects)
            {
                if (p.ID == projectId) return GetNext(p.ProjectItems, currentfilename);
            }
            return null;
        }

        /// <summary>
        /// Finds the item after the match: its first child if it has any, otherwise its next
        /// sibling in the same list. If neither exists, the search goes on, and null is returned
        /// when nothing is found.
        /// </summary>
        private ProjectItem GetNext(List<ProjectItem> projectItems, string currentfilename)
        {
            int i = 0;
            foreach (ProjectItem pi in projectItems)
            {
                if (pi.Filename == currentfilename)
                {
                    // Example: a match A with children A1 and A2 returns A1.
                    if (pi.ProjectItems != null && pi.ProjectItems.Count > 0) return pi.ProjectItems[0];
                    // Example: in the list A, B, C, a match on B without children returns C.
                    if (i < (projectItems.Count - 1)) return projectItems[i + 1];
                }

                // The first non-null result from a nested list wins and ends the search.
                if (pi.ProjectItems != null && pi.ProjectItems.Count > 0)
                {
                    ProjectItem subpi = GetNext(pi.ProjectItems, currentfilename);
                    if (subpi != null) return subpi;
                }
                i++;
            }
            return null;
        }

        public ProjectItem GetPrevious(Guid projectId, string currentfilename)
        {
            foreach (Project p in AllProjects)
            {
                if (p.ID == projectId) return GetPrevious(p.ProjectItems, currentfilename, null);
            }
            return null;
        }

        /// <summary>
        /// previousItem holds the item last passed in this list or, for the first item of a nested
        /// list, the parent passed in. Example: if A has children A1 and A2, then A1 gives A and A2
        /// gives A1.
        /// </summary>
        private ProjectItem GetPrevious(List<ProjectItem> projectItems, string currentfilename, ProjectItem previousItem)
        {
            foreach (ProjectItem pi in projectItems)
            {
                if (pi.Filename == currentfilename)
                {
                    if (previousItem != null)
                    {
                        return previousItem;
                    }
                    // The very first item has nothing before it and yields null. Returning here
                    // also ends the search, so a later item with the same file name is never
                    // considered.
                    return null;
                }
                previousItem = pi;

                if (pi.ProjectItems != null && pi.ProjectItems.Count > 0)
                {
                    ProjectItem subpi = GetPrevious(pi.ProjectItems, currentfilename, previousItem);
                    // A null from the nested call means there was no match there, and the loop
                    // goes on.
                    if (subpi != null) return subpi;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears and refills the given tree view from the project's item tree, using titles as
        /// node text and file names in Tag. It selects the node whose file name equals
        /// selectedFilename; if several match, the last one added stays selected. Returns the same
        /// TreeView that was passed in.
        /// </summary>
        public TreeView PopulateProjectItemsTreeView(TreeView treeView, Guid projectId, string selectedFilename)
        {
            treeView.Nodes.Clear();
            List<ProjectItem> projectItems = GetProjectItems(projectId);
            TreeNode treeNode;
            foreach (ProjectItem pi in projectItems)
            {
                treeNode = new TreeNode(pi.Title);
                treeNode.Tag = pi.Filename;
                treeView.Nodes.Add(treeNode);
                if (pi.Filename == selectedFilename) treeView.SelectedNode = treeNode;

                if (pi.ProjectItems != null && pi.ProjectItems.Count > 0)
                {
                    PopulateProjectItemsTreeView(treeView, treeNode, pi, selectedFilename);
                }
            }
            return treeView;
        }

        /// <summary>
        /// Adds the children of parentProjectItem under parentTreeNode, recursing to any depth. The
        /// TreeView is passed only so that a matching node can be selected.
        /// </summary>
        private void PopulateProjectItemsTreeView(TreeView treeView, TreeNode parentTreeNode, ProjectItem parentProjectItem, string selectedFilename)
        {
            TreeNode treeNode;
            foreach (ProjectItem pi in parentProjectItem.ProjectItems)
            {
                treeNode = new TreeNode(pi.Title);
                treeNode.Tag = pi.Filename;
                parentTreeNode.Nodes.Add(treeNode);
                if (pi.Filename == selectedFilename) treeView.SelectedNode = treeNode;

                if (pi.ProjectItems != null && pi.ProjectItems.Count > 0)
                {
                    PopulateProjectItemsTreeView(treeView, treeNode, pi, selectedFilename);
                }
            }
        }

        public Project GetProject(Guid projectId)
        {
            foreach (Project p in AllProjects)
                if (p.ID == projectId) return p;
            return null;
        }

        /// <summary>
        /// Returns null for an unknown id; otherwise the choice is made by
        /// Project.GetDefaultProjectItem.
        /// </summary>
        public ProjectItem GetDefaultProjectItem(Guid projectId)
        {
            Project p = GetProject(projectId);
            if (p == null) return null;
            else return p.GetDefaultProjectItem();
        }

        /// <summary>
        /// Treats each sub-folder of the content location as one project, identified by its folder
        /// name and described by the root attributes of its resourcemanifest.xml. Folders are
        /// skipped when their manifest is missing or malformed, or when the name or version does
        /// not parse. Parents are then checked, and the tree is built into projectList and written
        /// out as manifest.xml.
        /// </summary>
        private void RebuildFromFileSystem()
        {
            // Creating the folder first lets a run with no content still produce an empty
            // manifest.
            if (!Directory.Exists(AppSettings.ContentLocation)) Directory.CreateDirectory(AppSettings.ContentLocation);
            if (File.Exists(AppSettings.ContentLocation + manifestfilename)) File.Delete(AppSettings.ContentLocation + manifestfilename);
            DirectoryInfo dir = new DirectoryInfo(AppSettings.ContentLocation);
            DirectoryInfo[] dirs = dir.GetDirectories();
            List<Project> baseProjectList = new List<Project>();
            foreach (DirectoryInfo d in dirs)
            {
                XmlDocument xmlProjectItems = new XmlDocument();
                xmlProjectItems.XmlResolver = null;

                try
                {
                    // Other paths are built by appending names straight to ContentLocation, which
                    // therefore has to end with a separator; this one adds the separator after the
                    // folder's full path.
                    string manifestFilename = d.FullName + System.IO.Path.DirectorySeparatorChar + resourcemanifestfilename;
                    xmlProjectItems.Load(manifestFilename);

                    XmlElement root = xmlProjectItems.DocumentElement;
                    // Defaults used when the root lacks an attribute are title "<unknown>", no
                    // parent, version 1 and no default item.
                    string title = "<unknown>";
                    Guid parentId = Guid.Empty;
                    int version = 1;
                    // The folder name must be a GUID; a folder with another name is skipped.
                    Guid id = new Guid(d.Name);
                    Guid defaultProjectItemId = Guid.Empty;
                    if (root.HasAttribute("title"))
                    {
                        title = root.Attributes["title"].Value;
                    }
                    // A parent value that is not a GUID is ignored and does not cause the folder
                    // to be skipped.
                    if (root.HasAttribute("parent") && IsGuid(root.Attributes["parent"].Value))
                    {
                        parentId = new Guid(root.Attributes["parent"].Value);
                    }
                    if (root.HasAttribute("version"))
                    {
                        // A non-numeric version also skips the folder.
                        version = Convert.ToInt32(root.Attributes["version"].Value);
                    }
                    if (root.HasAttribute("defaultitem"))
                    {
                        // The default item is checked with IsGuid first, so a bad value leaves no
                        // default instead of throwing.
                        if (IsGuid(root.Attributes["defaultitem"].Value)) defaultProjectItemId = new Guid(root.Attributes["defaultitem"].Value);
                    }
                    Project p = new Project(id, title, parentId, version, defaultProjectItemId);
                    LoadProjectItems(root.ChildNodes, p);
                    baseProjectList.Add(p);
                }
                catch (XmlException) // if we have bad manifest skip it and continue
                {
                    // do nothing
                }
                catch (FileNotFoundException) // if we haven't got a manifest skip and continue 
                {
                    // do nothing
                }
                catch (FormatException) // if the folder name or version is not valid skip and continue
                {
                    // do nothing
                }
            }
            // Make sure ParentID refers to a valid project
            for (int i = 0; i < baseProjectList.Count; i++)
            {
                // A ParentID that names no scanned project is reset to Guid.Empty. Otherwise
                // AddProject, which walks down from the root, would never reach that project, and
                // it would be left out of the tree.
                bool foundParent = false;
                foreach (Project p in baseProjectList)
                {
                    if (baseProjectList[i].ParentID == p.ID)
                    {
                        foundParent = true;
                        break;
                    }
                }
                if (!foundParent) baseProjectList[i].ParentID = Guid.Empty;
            }
            // Cleared because AddProject below fills projectList from scratch.
            projectList.Clear();
            XmlDocument xmlManifest = new XmlDocument();
            XmlDeclaration declaration = xmlManifest.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement rootManifest = xmlManifest.CreateElement("manifest");
            // The root carries Guid.Empty as its identifier because AddProject reads the
            // identifier of the node it is given; this makes the first call pick the top-level
            // projects.
            rootManifest.SetAttribute("identifier", Guid.Empty.ToString());
            // DocumentElement is still null here, so InsertBefore with a null reference node
            // appends the declaration, and the root element is appended after it.
            xmlManifest.InsertBefore(declaration, xmlManifest.DocumentElement);
            xmlManifest.AppendChild(rootManifest);

            AddProject(baseProjectList, rootManifest, projectList, xmlManifest);

            try
            {
                // A failed save is ignored. projectList is already filled, so this load still
                // works, and because the old manifest was deleted above, the next Load rescans.
                xmlManifest.Save(AppSettings.ContentLocation + manifestfilename);
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Reads project elements from the saved manifest under the given parent id. A project is
        /// created when its title element is met, and its items come from its own folder's
        /// resourcemanifest.xml. A nested projects element recurses with this project's id as the
        /// parent, and GetProject can find that parent only once it has been added, so the title
        /// has to come before the nested projects element.
        /// </summary>
        private void LoadProjects(XmlNodeList projectNodeList, Guid parent)
        {
            string sId = "";
            string sVersion = "1";
            Guid defaultprojectitemId = Guid.Empty;

            foreach (XmlNode projectnode in projectNodeList)
            {
                if (projectnode.Name == "project")
                {
                    sId = ((XmlElement)projectnode).GetAttribute("identifier");
                    sVersion = ((XmlElement)projectnode).GetAttribute("version");

                    // A missing version attribute gives "", which is mapped to 1; any other
                    // non-number makes Convert.ToInt32 throw FormatException out of Load.
                    if (sVersion == "") sVersion = "1";

                    if (((XmlElement)projectnode).HasAttribute("defaultitem"))
                    {
                        if (IsGuid(((XmlElement)projectnode).Attributes["defaultitem"].Value))
                        {
                            defaultprojectitemId = new Guid(((XmlElement)projectnode).Attributes["defaultitem"].Value);
                        }
                        else
                        {
                            defaultprojectitemId = Guid.Empty;
                        }
                    }
                    else
                    {
                        defaultprojectitemId = Guid.Empty;
                    }

                    XmlNodeList nodeList = projectnode.ChildNodes;
                    string sTitle = "<undefined>";

                    foreach (XmlNode node in nodeList)
                    {
                        if (node.Name == "title")
                        {
                            sTitle = node.InnerText;
                            // new Guid throws FormatException for a missing or malformed
                            // identifier, and nothing here catches it.
                            Project newProject = new Project(new Guid(sId), sTitle, parent, Convert.ToInt32(sVersion), defaultprojectitemId);

                            XmlDocument xmlProjectItems = new XmlDocument();
                            xmlProjectItems.XmlResolver = null;
                            try
                            {
                                string resourcemanifest = new System.IO.DirectoryInfo(AppSettings.ContentLocation).FullName + sId + System.IO.Path.DirectorySeparatorChar + resourcemanifestfilename;
                                xmlProjectItems.Load(resourcemanifest);

                                XmlElement root = xmlProjectItems.DocumentElement;

                                // Any failure while loading the items, not only a missing file, is
                                // swallowed, so the project is still listed.
                                LoadProjectItems(root.ChildNodes, newProject);
                            }
                            catch (Exception)
                            {
                                // do nothing
                            }

                            // When no loaded project has the parent id, as at the top level, the
                            // project goes into projectList; otherwise it goes into that parent's
                            // Projects.
                            Project parentProject = GetProject(parent);
                            (parentProject == null ? projectList : parentProject.Projects).Add(newProject);
                        }
                        else if (node.Name == "projects")
                        {
                            LoadProjects(node.ChildNodes, new Guid(sId));
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Only projectitems elements directly in the given list are read; their projectitem
        /// children fill the project's top-level item list.
        /// </summary>
        private void LoadProjectItems(XmlNodeList projectItemNodeList, Project project)
        {
            foreach (XmlNode projectitemlistnode in projectItemNodeList)
            {
                if (projectitemlistnode.Name == "projectitems")
                {
                    LoadProjectItems(projectitemlistnode.ChildNodes, project.ProjectItems);
                }
            }
        }

        /// <summary>
        /// Builds one ProjectItem per projectitem element, taking its last title child (default
        /// "&lt;undefined&gt;"). It then recurses into any nested projectitems elements for the
        /// children, which may appear anywhere among the element's children because titles are
        /// collected in a separate first pass.
        /// </summary>
        private void LoadProjectItems(XmlNodeList projectItemNodeList, List<ProjectItem> projectItemList)
        {
            string sVersion = "1";
            string sFilename = "";

            foreach (XmlNode projectitemnode in projectItemNodeList)
            {
                if (projectitemnode.Name == "projectitem")
                {
                    sVersion = ((XmlElement)projectitemnode).GetAttribute("version");
                    // A non-numeric version throws FormatException. During a rebuild this skips
                    // the whole folder; from the saved manifest, the catch in LoadProjects keeps
                    // the project with the items added so far.
                    if (sVersion == "") sVersion = "1";
                    sFilename = ((XmlElement)projectitemnode).GetAttribute("filename");

                    XmlNodeList nodeList = projectitemnode.ChildNodes;
                    string sTitle = "<undefined>";

                    foreach (XmlNode node in nodeList)
                    {
                        if (node.Name == "title")
                        {
                            sTitle = node.InnerText;
                        }
                    }

                    ProjectItem newProjectItem = new ProjectItem(sTitle, Convert.ToInt32(sVersion), sFilename);
                    foreach (XmlNode node in nodeList)
                    {
                        if (node.Name == "projectitems")
                        {
                            LoadProjectItems(node.ChildNodes, newProjectItem.ProjectItems);
                        }
                    }

                    projectItemList.Add(newProjectItem);
                }
            }
        }

        /// <summary>
        /// Replaces the project's resource list with one Resource for each file element that has a
        /// filename attribute; file elements without one are skipped.
        /// </summary>
        private void LoadResources(XmlNodeList resourceNodeList, Project project)
        {
            project.Resources.Clear();
            foreach (XmlNode resourcenode in resourceNodeList)
            {
                if (resourcenode.Name == "file")
                {
                    XmlElement element = (XmlElement)resourcenode;
                    if (element.HasAttribute("filename"))
                    {
                        string filename = element.Attributes["filename"].Value;
                        Resource resource = new Resource(filename);

                        project.Resources.Add(resource);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each project whose ParentID equals the identifier of parentNode as a project
        /// element. These go under a projects element created only when the first such child is
        /// found. Each project is also added to childProjects, and the method recurses with the new
        /// element and that project's own Projects list, so the XML and the in-memory tree are
        /// built together.
        /// </summary>
        private void AddProject(List<Project> projects, XmlElement parentNode, List<Project> childProjects, XmlDocument xmlManifest)
        {
            Guid id = new Guid(parentNode.GetAttribute("identifier"));
            XmlElement projectList = null;

            foreach (Project p in projects)
            {
                if (p.ParentID == id)
                {
                    if (projectList == null)
                    {
                        projectList = xmlManifest.CreateElement("projects");
                        parentNode.AppendChild(projectList);
                    }

                    XmlElement projectNode = xmlManifest.CreateElement("project");
                    projectNode.SetAttribute("identifier", p.ID.ToString());
                    projectNode.SetAttribute("version", p.Version.ToString());
                    projectNode.SetAttribute("defaultitem", p.DefaultProjectItemId.ToString());
                    projectList.AppendChild(projectNode);

                    XmlElement titleNode = xmlManifest.CreateElement("title");
                    XmlText titleText = xmlManifest.CreateTextNode(p.Title);
                    projectNode.AppendChild(titleNode);
                    titleNode.AppendChild(titleText);
                    childProjects.Add(p);
                    // childProjects[childProjects.Count - 1] is the project p just added, so its
                    // Projects list receives its children.
                    AddProject(projects, projectNode, childProjects[childProjects.Count - 1].Projects, xmlManifest);
                }
            }
        }

        /// <summary>
        /// Accepts the hyphenated 8-4-4-4-12 hex form, with an optional brace or parenthesis at
        /// each end; forms without hyphens are rejected. A null string makes Match throw.
        /// </summary>
        public static bool IsGuid(string guidString)
        {
            Regex format = new Regex(
                "^({|\\()?[A-Fa-f0-9]{8}-([A-Fa-f0-9]{4}-){3}[A-Fa-f0-9]{12}(}|\\))?$");
            Match match = format.Match(guidString);
            return match.Success;
        }

        /// <summary>
        /// Exposes the list itself, which holds only the top-level projects.
        /// </summary>
        public List<Project> ProjectList
        {
            get { return projectList; }
        }

        /// <summary>
        /// Every project of the tree, each before its sub-projects.
        /// </summary>
        public List<Project> AllProjects
        {
            // A new list is built on each access, so every id lookup walks the whole tree, and the
            // returned list does not change when later loads refill projectList.
            get
            {
                List<Project> all = new List<Project>();
                AddAll(projectList, all);
                return all;
            }
        }

        /// <summary>
        /// Recursion depth equals the nesting depth of the projects.
        /// </summary>
        private static void AddAll(List<Project> projects, List<Project> all)
        {
            foreach (Project p in projects)
            {
                all.Add(p);
                AddAll(p.Projects, all);
            }
        }
    }
}
