/*
 * Each test gets its own temp folder holding the copied file, and Execute changes rows outside the
 * DB helpers so the tests can see how the reads respond. Expected Ids and counts are those of the
 * shipped rows: 8 quotes and 5 authors.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WinNotif.Helpers;
using Xunit;

namespace WinNotif.Tests
{
    /// <summary>
    /// The DB reads on a fresh copy of the shipped database, opened through the program's own
    /// connection string. DB.connectionString is static, so these tests run one at a time.
    /// </summary>
    public class DBTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "winnotif-" + Guid.NewGuid());

        public DBTests()
        {
            Directory.CreateDirectory(_dir);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "quotes.db"), Path.Combine(_dir, "quotes.db"));
            AppDomain.CurrentDomain.SetData("DataDirectory", _dir + Path.DirectorySeparatorChar);
            // Single throws if the config holds no QuotesDb entry or more than one, which fails
            // every test early.
            DB.connectionString = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "WinNotif.dll.config"))
                .Descendants("add").Single(a => (string)a.Attribute("name") == "QuotesDb")
                .Attribute("connectionString").Value;
        }

        public void Dispose()
        {
            // The delete is recursive because the folder still holds the database file.
            Directory.Delete(_dir, true);
        }

        private static void Execute(string sql)
        {
            using (SQLiteConnection c = new SQLiteConnection(DB.connectionString))
            {
                c.Open();
                // No result is read; the statements here only set up a case.
                new SQLiteCommand(sql, c).ExecuteNonQuery();
            }
        }

        [Fact]
        public void RandomQuoteRangeKeepsGapsAndEmptyTableHasNoRows()
        {
            // Removing Id 2 leaves a hole inside the range: min and max stay 1 and 8, so a random
            // pick in Main can land on 2 and get an empty list.
            Execute("DELETE FROM Quote WHERE Id = 2");

            Assert.Equal(1, DB.GetMinId("Quote"));
            Assert.Equal(8, DB.GetMaxId("Quote"));
            Assert.Empty(DB.GetQuotes(2));
            var quote = Assert.Single(DB.GetQuotes(3));
            Assert.Equal("Homines dum docent discunt.", quote.Content);
            Assert.Equal(2, quote.AuthorId);
            Assert.Equal(3, quote.LanguageId);

            Assert.Equal(7, DB.GetTotalNumRows("Quote"));
            Execute("DELETE FROM Quote");
            Assert.Equal(0, DB.GetTotalNumRows("Quote"));
            // With no rows, both ends come back as -1, which is why Main checks the row count
            // before picking.
            Assert.Equal(-1, DB.GetMinId("Quote"));
            Assert.Equal(-1, DB.GetMaxId("Quote"));
        }

        [Theory]
        [InlineData(0, 0, new[] { 1, 2, 3, 4, 5, 6, 7, 8 })]
        [InlineData(1, 0, new[] { 1, 2, 4, 7, 8 })]
        [InlineData(0, 2, new[] { 3, 4 })]
        [InlineData(3, 2, new[] { 3 })]
        public void GetQuotesTreatsZeroAsAll(int langId, int authorId, int[] ids)
        {
            // A 0 in either argument drops that filter: (1, 0) gives every language-1 quote, and
            // (3, 2) gives only the quotes that match both.
            Assert.Equal(ids, DB.GetQuotes(langId, authorId).Select(q => q.Id));
        }

        [Fact]
        public void GetAuthorsReadsNullBirthPartsAsUnknown()
        {
            Assert.Equal(5, DB.GetAuthors(0).Count);
            var seneca = Assert.Single(DB.GetAuthors(2));
            // Each unknown birth part reads as -1, and DOB is then empty rather than a date.
            Assert.Equal(new[] { -1, -1, -1 }, new[] { seneca.BirthDay, seneca.BirthMonth, seneca.BirthYear });
            Assert.Equal(string.Empty, seneca.DOB);
            var shakespeare = Assert.Single(DB.GetAuthors(1));
            Assert.Equal(new[] { 23, 4, 1564 }, new[] { shakespeare.BirthDay, shakespeare.BirthMonth, shakespeare.BirthYear });
        }

        [Fact]
        public void SuggestedAuthorsSkipMissingIdsAndSortByName()
        {
            // The names are expected in name order, and suggested Ids with no author row are left
            // out.
            Assert.Equal(new[] { "Seneca", "Voltaire", "William Shakespeare" },
                DB.GetSuggestedAuthors().Select(a => a.Name));
        }

        [Fact]
        public void DeletingALanguageDeletesItsQuotes()
        {
            Execute("DELETE FROM Language WHERE Id = 2");

            Assert.Empty(DB.GetQuotes(2, 0));
            // The language's two quotes go with it, so 8 rows become 6.
            Assert.Equal(6, DB.GetTotalNumRows("Quote"));
        }

        [Fact]
        public void TableNameIsOnlyAnIdentifier()
        {
            // The injected text makes SQLite throw instead of running a second statement, and the
            // table still holds all 8 rows.
            Assert.Throws<SQLiteException>(() => DB.GetTotalNumRows("Quote; DROP TABLE Quote"));
            Assert.Equal(8, DB.GetTotalNumRows("Quote"));
        }
    }
}
