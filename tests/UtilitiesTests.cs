/*
 * Unit tests that build in-memory documents, AppDomain data and temporary folders, then assert on
 * what the element provider, ConfigAppDomain and ApplicationData return. The element test checks
 * filtering by exact type and that the provider reads the document again on each call. The tests
 * that touch process-wide AppDomain data or disk clear or delete what they create in finally
 * blocks, so later tests start from a blank state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Common.ValueProviders.Implementations.ElementValues;
using TelvaVia.Utilities.AppDomainUtils;
using Xunit;

namespace TelvaVia.Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// Public type with a parameterless constructor and public settable properties, which is
        /// the shape the XML round-trip tests below write and read back.
        /// </summary>
        public class Settings
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void ElementsProviderOfType_gives_exactly_its_type_and_sees_elements_added_later()
        {
            var doc = new Document();
            var a = new FamilyInstance(doc);
            var b = new FamilyInstance(doc);
            // A Level and a FamilySymbol are added so that the assertion proves only
            // FamilyInstance elements are returned, not every element in the document.
            new Level(doc);
            new FamilySymbol(doc);
            var provider = new ElementsProviderOfType(typeof(FamilyInstance));

            Assert.Equal(new[] { a.Id, b.Id }, provider.Provide(doc).ConvertAll(e => e.Id));

            // c is created after the first Provide call, so the second call can only list it if
            // the provider queries the document again instead of reusing its earlier result.
            var c = new FamilyInstance(doc);
            Assert.Equal(new[] { a.Id, b.Id, c.Id }, provider.Provide(doc).ConvertAll(e => e.Id));
        }

        [Fact]
        public void ConfigAppDomain_desired_language_falls_back_to_the_given_one_and_blank_is_stored_as_en()
        {
            // AppDomain data is shared by the whole process, so the key is cleared first; a value
            // left by another test would hide the "de" fallback.
            AppDomain.CurrentDomain.SetData(ConfigAppDomain.DesiredLanguageDomainKey, null);
            try
            {
                Assert.Equal("de", ConfigAppDomain.GetDesiredLanguage("de"));

                ConfigAppDomain.SetDesiredLanguage("fr");
                Assert.Equal("fr", ConfigAppDomain.GetDesiredLanguage("de"));

                // A whitespace-only value reads back as "en" rather than the "de" fallback, so
                // blank input is stored as "en" instead of being cleared.
                ConfigAppDomain.SetDesiredLanguage("  ");
                Assert.Equal("en", ConfigAppDomain.GetDesiredLanguage("de"));
            }
            finally
            {
                AppDomain.CurrentDomain.SetData(ConfigAppDomain.DesiredLanguageDomainKey, null);
            }
        }

        [Fact]
        public void ConfigAppDomain_help_address_is_read_under_the_components_AppGuid()
        {
            // A fresh GUID makes the lookup key unique, so no value stored earlier in the process
            // can satisfy it.
            string guid = Guid.NewGuid().ToString();
            var component = new Ac.Products.Component("tool", "Tool");
            // With no AppGuid parameter, and then with one but nothing stored, the result is an
            // empty string rather than null.
            Assert.Equal("", ConfigAppDomain.GetHelpAdress(component));

            component.Parameters.Add(new Ac.Products.Parameter("AppGuid", guid));
            Assert.Equal("", ConfigAppDomain.GetHelpAdress(component));

            // The key is the GUID text followed by "HelpUrl", which GetHelpAdress must build from
            // the component's AppGuid parameter.
            ConfigAppDomain.SetValue(guid + "HelpUrl", "http://help.example/tool");
            Assert.Equal("http://help.example/tool", ConfigAppDomain.GetHelpAdress(component));
        }

        [Fact]
        public void ApplicationData_serializes_to_xml_in_its_folder_reads_it_back_and_gives_null_for_a_missing_file()
        {
            // A unique product name keeps each run in its own folder, which the finally block
            // deletes recursively.
            string product = "TelvaViaUtilitiesTests" + Guid.NewGuid().ToString("N");
            string folder = ApplicationData.GetFolderPath(product, "Data");
            try
            {
                ApplicationData.SerializeXml(new Settings { Name = "wall", Count = 3 }, "settings.xml", product, "Data");

                Assert.True(File.Exists(Path.Combine(folder, "settings.xml")));
                var back = (Settings)ApplicationData.DeserializeXml(typeof(Settings), "settings.xml", product, "Data");
                Assert.Equal("wall", back.Name);
                Assert.Equal(3, back.Count);

                // A missing file yields null rather than an exception, both with a product and
                // folder and with the overload that takes only a file name.
                Assert.Null(ApplicationData.DeserializeXml(typeof(Settings), "missing.xml", product, "Data"));
                Assert.Null(ApplicationData.DeserializeXml(typeof(Settings), "missing" + Guid.NewGuid().ToString("N") + ".xml"));
            }
            finally
            {
                Directory.Delete(ApplicationData.GetApplicationDataAndToolFolder(product, ""), true);
            }
        }

        [Fact]
        public void ApplicationData_unreadable_file_throws_from_the_plain_read()
        {
            string product = "TelvaViaUtilitiesTests" + Guid.NewGuid().ToString("N");
            string folder = ApplicationData.GetFolderPath(product, "Data");
            Directory.CreateDirectory(folder);
            try
            {
                // Truncated XML: unlike a missing file, a parse failure is not turned into null
                // and surfaces as InvalidOperationException.
                File.WriteAllText(Path.Combine(folder, "broken.xml"), "<Settings><Name>");
                Assert.Throws<InvalidOperationException>(() => ApplicationData.DeserializeXml(typeof(Settings), "broken.xml", product, "Data"));
            }
            finally
            {
                Directory.Delete(ApplicationData.GetApplicationDataAndToolFolder(product, ""), true);
            }
        }

        [Fact]
        public void ApplicationData_existing_file_gets_an_indexed_name_or_is_deleted_by_the_action()
        {
            string folder = Path.Combine(Path.GetTempPath(), "applicationdata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string path = Path.Combine(folder, "data.xml");
                File.WriteAllText(path, "x");
                // Because data1.xml already exists, AddIndex must skip index 1 and return
                // data2.xml.
                File.WriteAllText(Path.Combine(folder, "data1.xml"), "x");

                // Backslashes in the returned path are turned into forward slashes before it is
                // compared with the Path.Combine result.
                Assert.Equal(path, ApplicationData.GetFullPath(folder, "data.xml", ApplicationData.FileExistsAction.None).Replace('\\', '/'));
                Assert.Equal(Path.Combine(folder, "data2.xml"), ApplicationData.GetFullPath(folder, "data.xml", ApplicationData.FileExistsAction.AddIndex).Replace('\\', '/'));
                // AddIndex only picks a new name and leaves the existing file alone, whereas
                // Delete returns the same path and removes the file.
                Assert.True(File.Exists(path));

                Assert.Equal(path, ApplicationData.GetFullPath(folder, "data.xml", ApplicationData.FileExistsAction.Delete).Replace('\\', '/'));
                Assert.False(File.Exists(path));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ApplicationData_library_path_replaces_bare_and_T4R_entries_with_one_T4B_entry()
        {
            // Three entries go in: "Tools" and "T4R Tools" are both removed, a single "T4B Tools"
            // entry is added and "Other" is kept, which gives a count of 2.
            var app = new UIControlledApplication(new Autodesk.Revit.ApplicationServices.Application());
            app.ControlledApplication.SetLibraryPaths(new Dictionary<string, string>
            {
                { "Other", "/lib/other" }, { "Tools", "/lib/old" }, { "T4R Tools", "/lib/older" }
            });

            ApplicationData.SetLibraryPaths(app, "Tools", "/lib/tools");

            var paths = app.ControlledApplication.GetLibraryPaths();
            Assert.Equal(2, paths.Count);
            Assert.Equal("/lib/other", paths["Other"]);
            Assert.Equal("/lib/tools", paths["T4B Tools"]);
        }
    }
}
