/*
 * Runs DAL and SFL against a real database file and checks what callers rely on: null for a
 * barcode with no row, quantities added across saves, one row per barcode, and -1 from a failing
 * non-query. xUnit builds a new instance for each fact, so the constructor gives every test an
 * empty Part table. Failing queries are expected to throw, and the shared connection must be
 * closed after each call.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using SmartDeviceProject_PD;
using SmartDeviceProject_PD.Code;
using Xunit;

namespace SmartDeviceProject_PD.Tests
{
    /// <summary>
    /// Runs on SFL's own connection: each test starts from a new AppDatabase1.sdf beside the assembly,
    /// made from the shipped schema. One class, so that no two calls share the connection at once.
    /// </summary>
    public class DALTests
    {
        public DALTests()
        {
            // CodeBase is a URI, so Uri.LocalPath turns it into a file path.
            string dir = Path.GetDirectoryName(new Uri(typeof(SFL).Assembly.CodeBase).LocalPath);
            // File.Delete does nothing when the file is absent, so the first run needs no file.
            File.Delete(Path.Combine(dir, "AppDatabase1.sdf"));
            // The script's result is not checked, so a failing schema shows up only in later
            // assertions.
            SFL.ExecuteNonQuery(File.ReadAllText(Path.Combine(dir, "AppDatabase1.sql")), new SqlCeParameter[0]);
        }

        [Fact]
        public void DataSearchGivesNullForANewBarcodeAndTheStoredQuantityForACountedOne()
        {
            Assert.Null(DAL.DataSearch(new Part() { PN = "6901234567890" }));
            DAL.DataSave(new Part() { PN = "6901234567890", Qty = 3 });
            // A float 3 is exact, so comparing exactly holds whatever numeric type comes back.
            Assert.Equal(3.0, Convert.ToDouble(DAL.DataSearch(new Part() { PN = "6901234567890" })));
            Assert.Null(DAL.DataSearch(new Part() { PN = "6901234567891" }));
        }

        [Fact]
        public void DataSaveGivesANewBarcodeItsRowAndAddsToAStoredOne()
        {
            Assert.Equal(1, DAL.DataSave(new Part() { PN = "6901234567890", Qty = 3 }));
            // The UPDATE finds the row saved above, so this 1 comes from it and no INSERT runs.
            Assert.Equal(1, DAL.DataSave(new Part() { PN = "6901234567890", Qty = 1.5f }));
            Assert.Equal(1, DAL.DataSave(new Part() { PN = "6901234567891", Qty = 2 }));
            // 3 + 1.5 = 4.5 is exact in binary floating point.
            Assert.Equal(4.5, Convert.ToDouble(DAL.DataSearch(new Part() { PN = "6901234567890" })));
            Assert.Equal(2, SFL.ExecuteDataSet("SELECT * FROM Part", new SqlCeParameter[0]).Tables[0].Rows.Count);
        }

        [Fact]
        public void IsNumberTakesPlainNumbersOnly()
        {
            Assert.True(DAL.IsNumber("3"));
            Assert.True(DAL.IsNumber("2.5"));
            // Fails for: empty, letters, exponent, sign, leading space, no digits after the dot,
            // trailing letter, a full-width digit ([0-9] matches ASCII only), and 50 nines, beyond
            // float's largest value of about 3.4e38.
            foreach (string text in new string[] { "", "abc", "1e3", "-3", " 3", "1.", "3a", "１", new string('9', 50) })
            {
                Assert.False(DAL.IsNumber(text), text);
            }
        }

        [Fact]
        public void SFLGivesRowsNullForNoRowAndMinusOneForAFailingStatement()
        {
            DAL.DataSave(new Part() { PN = "6901234567890", Qty = 3 });
            DataSet data = SFL.ExecuteDataSet("SELECT PN, Qty FROM Part", new SqlCeParameter[0]);
            Assert.Equal("6901234567890", data.Tables[0].Rows[0]["PN"]);
            Assert.Null(SFL.ExecuteScalar("SELECT Qty FROM Part WHERE PN = 'none'", new SqlCeParameter[0]));
            // Expected to fail because this barcode already has a row; SFL reports the failure as
            // -1 instead of throwing.
            Assert.Equal(-1, SFL.ExecuteNonQuery("INSERT INTO Part (PN, Qty) VALUES ('6901234567890', 1)", new SqlCeParameter[0]));
            // Each call is followed by a State check, so every path, failing ones included, must
            // leave the connection closed.
            Assert.Equal(ConnectionState.Closed, SFL.Conn.State);
            Assert.ThrowsAny<Exception>(() => SFL.ExecuteDataSet("SELECT * FROM None", new SqlCeParameter[0]));
            Assert.Equal(ConnectionState.Closed, SFL.Conn.State);
            Assert.ThrowsAny<Exception>(() => SFL.ExecuteScalar("SELECT * FROM None", new SqlCeParameter[0]));
            Assert.Equal(ConnectionState.Closed, SFL.Conn.State);
        }
    }
}
