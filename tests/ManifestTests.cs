/*
 * Checks how Manifest builds its project tree from the package folders that ProgramFixture copies
 * into a temporary content folder. The tests cover rebuilding manifest.xml when it is absent or
 * cannot be parsed, reading the tree back on a later load, skipping folders that are not packages,
 * and the Next and Previous order over nested pages. Each test runs inside a fixture whose Dispose
 * deletes the temporary folder, so no test sees another's files.
 */
using System;
using System.IO;
using Xunit;

namespace BRANELOR.Tests
{
    public class ManifestTests
    {
        [Fact]
        public void Load_RebuildsAMissingOrUnreadableManifestFromThePackageFolders()
        {
            using (new ProgramFixture())
            {
                Manifest manifest = new Manifest();
                manifest.Load(false);
                // The course is the first top-level entry, and the module sits in its Projects
                // list rather than beside it.
                Assert.Equal("Sample Course", manifest.ProjectList[0].Title);
                Assert.Equal("Sample Module", manifest.ProjectList[0].Projects[0].Title);

                // Writes XML whose elements are never closed, so the next Load cannot parse the
                // file and has to rebuild it from the folders.
                File.WriteAllText(AppSettings.ContentLocation + "manifest.xml", "<manifest><projects>");
                manifest.Load(false);
                // A single entry shows the rebuild replaced the list from the earlier load instead
                // of adding to it.
                Assert.Single(manifest.ProjectList);
                Assert.Contains("Sample Module", File.ReadAllText(AppSettings.ContentLocation + "manifest.xml"));
            }
        }

        [Fact]
        public void Load_ReadsBackTheTreeAndDefaultItemThatARebuildWrote()
        {
            using (new ProgramFixture())
            {
                Guid item = Guid.NewGuid();
                string course = AppSettings.ContentLocation + ProgramFixture.Course + "\\resourcemanifest.xml";
                // Adds a defaultitem attribute to the course's own resourcemanifest.xml by
                // rewriting the root element's opening tag, so the attribute has to pass through
                // the rebuild and back.
                File.WriteAllText(course, File.ReadAllText(course).Replace("<resourcemanifest ", "<resourcemanifest defaultitem=\"" + item + "\" "));
                Manifest manifest = new Manifest();
                manifest.Load(false);
                Assert.Equal("Introduction", manifest.GetProjectItems(new Guid(ProgramFixture.Module))[0].Title);

                // The second load reads the manifest.xml that the first load wrote, so the checks
                // below test what was written rather than the folder scan.
                manifest.Load(false);
                Assert.Single(manifest.ProjectList);
                // Same, not Equal: GetProject returns the very object held in the tree.
                Assert.Same(manifest.ProjectList[0].Projects[0], manifest.GetProject(new Guid(ProgramFixture.Module)));
                Assert.Equal(item, manifest.ProjectList[0].DefaultProjectItemId);
            }
        }

        [Fact]
        public void Rebuild_SkipsAFolderWithoutResourceManifestOrAGuidNameAndMakesAnOrphanTopLevel()
        {
            // No samples are copied, so the test lays out its own folders.
            using (new ProgramFixture(false))
            {
                // The module is copied alone, without the course folder that is its parent.
                ProgramFixture.Copy(Path.Combine(ProgramFixture.Samples, ProgramFixture.Module), AppSettings.ContentLocation + ProgramFixture.Module);
                // A real package under a name that is not a GUID, which the rebuild must pass
                // over.
                ProgramFixture.Copy(Path.Combine(ProgramFixture.Samples, ProgramFixture.Course), AppSettings.ContentLocation + "Sample Course copy");
                // A GUID-named folder with no resourcemanifest.xml, which is also passed over.
                Directory.CreateDirectory(AppSettings.ContentLocation + Guid.NewGuid());

                Manifest manifest = new Manifest();
                manifest.Load(true);

                Assert.Single(manifest.ProjectList);
                Assert.Equal(new Guid(ProgramFixture.Module), manifest.ProjectList[0].ID);
                // With its parent absent, the module becomes top level and its ParentID is
                // Guid.Empty.
                Assert.Equal(Guid.Empty, manifest.ProjectList[0].ParentID);
            }
        }

        [Fact]
        public void NextAndPrevious_FollowTheDocumentedOrderOverNestedPages()
        {
            using (new ProgramFixture())
            {
                Manifest manifest = new Manifest();
                manifest.Load(false);
                // The second load gives a tree read back from manifest.xml, as in the test above.
                manifest.Load(false);
                Guid course = new Guid(ProgramFixture.Course);

                // Next goes from a page into its children (welcome.htm to picture.png to
                // lesson.swf). It stops at the last child and does not climb back out, so
                // lesson.swf has no next, while the top-level video.wmv leads on to quiz.aml.
                Assert.Equal("images\\picture.png", manifest.GetNext(course, "welcome.htm").Filename);
                Assert.Equal("media\\lesson.swf", manifest.GetNext(course, "images\\picture.png").Filename);
                Assert.False(manifest.HasNext(course, "media\\lesson.swf"));
                Assert.Null(manifest.GetNext(course, "media\\lesson.swf"));
                Assert.Equal("quiz.aml", manifest.GetNext(course, "media\\video.wmv").Filename);
                Assert.False(manifest.HasNext(course, "quiz.aml"));

                // Previous goes from a first child up to its parent, and from a top-level page to
                // the sibling before it: video.wmv goes back to welcome.htm, not to welcome.htm's
                // last child.
                Assert.False(manifest.HasPrevious(course, "welcome.htm"));
                Assert.Equal("welcome.htm", manifest.GetPrevious(course, "images\\picture.png").Filename);
                Assert.Equal("images\\picture.png", manifest.GetPrevious(course, "media\\lesson.swf").Filename);
                Assert.True(manifest.HasPrevious(course, "media\\video.wmv"));
                Assert.Equal("welcome.htm", manifest.GetPrevious(course, "media\\video.wmv").Filename);
            }
        }
    }
}
