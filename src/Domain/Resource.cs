/*
 * Holds a content file name and classifies it as an asset kind from its extension alone; the file
 * itself is never opened.
 */
using System;
using System.IO;

namespace BRANELOR.Domain
{
    public class Resource
    {
        private string filename;

        public Resource()
        {
        }

        public Resource(string filename)
        {
            this.filename = filename;
        }

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public AssetType ProjectItemType
        {
            get
            {
                // For "logo.PNG", GetExtension gives ".PNG", and trimming and lowering give "png",
                // so the result is image. A name without an extension gives "" and unknown. A null
                // filename makes GetExtension return null, so TrimStart throws.
                string extension = Path.GetExtension(filename).TrimStart('.');

                switch (extension.ToLower())
                {
                    case "htm":
                    case "html":
                        return AssetType.browser;
                    case "jpg":
                    case "gif":
                    case "png":
                        return AssetType.image;
                    case "swf":
                        return AssetType.flash;
                    // No extension maps to video here, so this property never returns video.
                    case "wma":
                    case "mp3":
                        return AssetType.audio;
                    default:
                        return AssetType.unknown;
                }
            }
        }
    }
}
