/*
 * Holds one content item of a project: its title, version, file name and a list of child items, so
 * items can form a tree. The only computed value is AssetType. It takes the extension of Filename,
 * lowercases it and maps it to an asset category.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;

namespace BRANELOR.Domain
{
    public class ProjectItem
    {
        private string title;
        private Guid id;
        private int version;
        private string filename;
        private List<ProjectItem> projectItems;

        /// <summary>
        /// Starts with an empty child list, so ProjectItems is not null after construction unless a
        /// caller later sets it to null.
        /// </summary>
        public ProjectItem()
        {
            projectItems = new List<ProjectItem>();
        }

        public ProjectItem(string title, int version, string filename)
        {
            projectItems = new List<ProjectItem>();
            this.title = title;
            this.version = version;
            this.filename = filename;
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// The setter replaces the whole list reference, and callers that add to the returned list
        /// change this item's children directly.
        /// </summary>
        public List<ProjectItem> ProjectItems
        {
            get { return projectItems; }
            set { projectItems = value; }
        }

        /// <summary>
        /// Worked out again on each read from Filename and never stored. For example, 'Intro.HTML'
        /// lowercases to '.html' and gives browser, while '.aml' or a name with no extension gives
        /// unknown.
        /// </summary>
        public AssetType AssetType
        {
            get
            {
                switch (Path.GetExtension(filename).ToLower())
                {
                    case ".htm":
                    case ".html":
                        return AssetType.browser;

                    case ".jpg":
                    case ".png":
                    case ".gif":
                        return AssetType.image;

                    case ".swf":
                        return AssetType.flash;

                    case ".wmv":
                    case ".asf":
                    case ".wma":
                    case ".mp3":
                        return AssetType.audio;

                    default:
                        return AssetType.unknown;
                }
            }
        }
    }
}
