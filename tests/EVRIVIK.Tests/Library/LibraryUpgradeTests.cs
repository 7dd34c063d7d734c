/*
 * Builds a version 1.0 library file by hand with SQL Server Compact, then checks that the Upgrade
 * class moves it to schema 1.1 and keeps its data. The old layout comes from today's create
 * script, with the columns the ALTER statements add cut out and the tables the upgrade creates
 * skipped. One row per linked table is inserted and read back after the upgrade. Being in the
 * "Library" collection means the LibraryFolder fixture has already created the folder and set the
 * settings.
 */
using System;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text.RegularExpressions;
using EVRIVIK.GallaDor;
using EVRIVIK.Library.Model;
using EVRIVIK.LibraryManager;
using Xunit;

namespace EVRIVIK.Tests.Library
{
    [Collection("Library")]
    public class LibraryUpgradeTests
    {
        [Fact]
        public void VersionOneLibraryIsUpgradedWithItsNamesAsTexts()
        {
            string file = LibraryFolder.File("Old");
            new SqlCeEngine { LocalConnectionString = "Data Source='" + file + "'" }.CreateDatabase();
            using (var conn = new SqlCeConnection("Data Source='" + file + "'"))
            {
                conn.Open();
                // The version 1.0 layout: today's tables without what the upgrade adds.
                string script = SQLQueries.SCTDBScript;
                // Each ALTER ... ADD clause captures its column definition, and removing ", " plus
                // that text from the create script drops the column again; this only works when
                // the text in both scripts matches exactly.
                foreach (Match added in Regex.Matches(SQLQueries.AlterStatements, @"ALTER TABLE \w+ ADD (.+?);ENDOFLINE"))
                {
                    script = script.Replace(", " + added.Groups[1].Value, string.Empty);
                }
                // Splits the script into statements, then skips blank pieces and any statement
                // found in UpgradeCreateNewTables, so the upgrade starts without those tables.
                foreach (string create in Regex.Split(script, ";ENDOFLINE").Where(s => s.Trim().Length > 0 && !SQLQueries.UpgradeCreateNewTables.Contains(s.Trim())))
                {
                    Run(conn, create);
                }
                // @p2 is bound once and used twice, so the created and modified dates are the
                // same.
                Run(conn, "INSERT INTO VDMA66413 (LibraryName, Version, CreatedDate, ModifiedDate, Description, URLink, CRC32) VALUES (@p0, @p1, @p2, @p2, @p3, @p4, @p5)", "Old", "1.0.0", DateTime.Today, "Old library", "http://old", "0");
                Run(conn, "INSERT INTO Manufactures (ManufactureName, Description) VALUES (@p0, @p1)", "Acme", "Maker");
                // The literal ids 1 point at the rows inserted just before this one.
                Run(conn, "INSERT INTO Devices (DeviceName, Identifier, Version, ManufatureId, Description) VALUES (@p0, @p1, @p2, 1, @p3)", "Old device", "OD-1", "001.000.000", "Kept");
                Run(conn, "INSERT INTO Usecases (DeviceId, UsecaseName, DeviceType) VALUES (1, @p0, 1)", "Stop");
                Run(conn, "INSERT INTO TypeTable1 (UsecaseId, DeviceId, TypeName, ISOStandard) VALUES (1, 1, @p0, 1)", "Old type");
            }
            // Before the upgrade, the schema must read as 1.0, which shows the built layout is the
            // old one.
            Assert.Equal("1.0", LibraryManagerDA.GetSchemaVersion(file).DatabaseSchemaVersion);

            new Upgrade().UpgradeLibrary(file, "en", "1.1");

            // Points the following reads at the "Old" library.
            LibraryManagerDA.LibraryFileName = "Old";
            Assert.Equal("1.1", LibraryManagerDA.GetSchemaVersion(file).DatabaseSchemaVersion);
            Assert.Equal("Old library", LibraryManagerDA.GetLibraryinfo().Description);
            // Reads the device's name and its description through two separate lookups and
            // compares both at once.
            Assert.Equal(new[] { "Old device", "Kept" }, new[] { LibraryManagerDA.GetDeviceName(1), LibraryManagerDA.GetAllDevicesByDeviceId("1").Description });
            Assert.Equal("Stop", LibraryManagerDA.GetAllUsecasesByDeviceId("1").Single().UsecaseName);
            Assert.Equal("Old type", LibraryManagerDA.GetAllTypeTable1ByDeviceId("1").Single().TypeName);
        }

        private static void Run(SqlCeConnection conn, string sql, params object[] values)
        {
            var command = new SqlCeCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            command.ExecuteNonQuery();
        }
    }
}
