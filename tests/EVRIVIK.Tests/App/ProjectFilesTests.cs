using System;
using System.IO;
using System.Linq;
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Tests.Core;
using EVRIVIK.Utilities;
using Xunit;

namespace EVRIVIK.Tests.App
{
    using Project = EVRIVIK.Model.Project;

    /// <summary>
    /// Project files as the main window saves and opens them (MainViewModel.SaveProject and
    /// OpenFile): the project XML gets its checksum (CheckSumWrapper, the CheckSum program beside
    /// the program) and is packed with its attachment folder (LibraryManagerHelper.Zip); opening
    /// unpacks it, verifies the checksum and reads the project back.
    /// </summary>
    [Collection("ProjectController")]
    public class ProjectFilesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "EVRIVIK-prj-" + Guid.NewGuid().ToString("N"));

        public ProjectFilesTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SavedProjectOpensAgainAndAChangedFileIsRefused()
        {
            Project project;
            SafetyFunction sf = CoreBuild.Function(Standard.ISO13849_1, out project);
            sf.SafetyFunctionName = "Door lock";
            var press = new Zone();
            project.AddZone(press);
            press.Name = "Press";
            CoreBuild.Subsystem(sf, 1, ss => { ss.Name = "Light curtain"; ss.PerformanceLevel = PerformanceLevel.d; ss.Category = Category.Category3; });

            // SaveProject: the checksum field is a placeholder while the XML is written and checked.
            string tmpPath = Path.Combine(folder, "Temp", project.ProjectID.ToString()) + Path.DirectorySeparatorChar;
            string filename = Path.Combine(folder, "Machine.SafetyProject");
            string tmpFile = tmpPath + "MachineUnzip.SafetyProject";
            string projDirname = tmpPath + "Machine";
            Directory.CreateDirectory(projDirname).CreateSubdirectory("Project");
            project.Crc32 = "0x00000000";
            Assert.True(CoreBuild.Pc.Save(project.ProjectID, tmpFile));
            string xml = tmpPath + "MachineUnzip.xml";
            File.Move(tmpFile, xml);
            string crc = CheckSumWrapper.SetCRC("\"" + xml + "\"");
            Assert.NotEqual("-1", crc);
            Assert.Equal(10, crc.Length);
            File.Move(xml, tmpFile);
            Assert.True(LibraryManagerHelper.Zip(filename, tmpFile, projDirname));

            // OpenFile: unpack into the numbered temp folder, verify, read.
            string openPath = Path.Combine(folder, "Open") + Path.DirectorySeparatorChar;
            string unzipFile = string.Empty;
            Assert.True(LibraryManagerHelper.Unzip(filename, openPath, true, ref unzipFile, 7));
            Assert.EndsWith("MachineUnzip.SafetyProject", unzipFile);
            string xmlFile = Path.Combine(Path.GetDirectoryName(unzipFile), "MachineUnzip.xml");
            File.Move(unzipFile, xmlFile);
            Assert.Equal(0, CheckSumWrapper.VerifyCRC("\"" + xmlFile + "\""));
            File.Move(xmlFile, unzipFile);

            Project opened = ProjectController.Open(unzipFile);
            Assert.Equal(project.ProjectName, opened.ProjectName);
            Assert.Equal(new[] { "Press" }, opened.Zones.Skip(1).Select(z => z.Name));
            SafetyFunction openedSf = opened.Zones[0].SafetyFunctions.Single();
            Assert.Equal("Door lock", openedSf.SafetyFunctionName);
            Subsystem openedSs = openedSf.Subsystems.Single();
            Assert.Equal("Light curtain", openedSs.Name);
            Assert.Equal(PerformanceLevel.d, openedSs.PerformanceLevel);
            Assert.Equal(Category.Category3, openedSs.Category);

            // A file changed after its checksum was set is reported.
            File.WriteAllText(xmlFile, File.ReadAllText(unzipFile).Replace("Door lock", "Door open"));
            Assert.Equal(-1, CheckSumWrapper.VerifyCRC("\"" + xmlFile + "\""));

            // A byte changed inside the packed project data: Unzip refuses the file, so OpenFile
            // says Project_open_failed instead of going on without an unpacked file.
            byte[] packed = File.ReadAllBytes(filename);
            packed[30 + BitConverter.ToUInt16(packed, 26) + BitConverter.ToUInt16(packed, 28) + 20] ^= 0xFF;
            File.WriteAllBytes(filename, packed);
            unzipFile = string.Empty;
            Assert.False(LibraryManagerHelper.Unzip(filename, openPath, true, ref unzipFile, 8));
        }

        /// <summary>
        /// "Is it edited?" (LibraryManagerHelper.CompareObjects): a subsystem compared with its
        /// unchanged copy is not edited; a changed value is.
        /// </summary>
        [Fact]
        public void EditedOnlyWhenAValueChanged()
        {
            Project project;
            SafetyFunction sf = CoreBuild.Function(Standard.ISO13849_1, out project);
            Subsystem ss = CoreBuild.Subsystem(sf, 3, s => { s.Name = "Valves"; s.Category = Category.Category3; });
            CoreBuild.B10dElement(ss, 1, "90");
            CoreBuild.B10dElement(ss, 2, "60");
            Subsystem saved = (Subsystem)ss.Clone();

            Assert.False(LibraryManagerHelper.CompareObjects(ss, saved, "subsystem"));
            ss.Name = "Valve block";
            Assert.True(LibraryManagerHelper.CompareObjects(ss, saved, "subsystem"));
        }
    }
}
