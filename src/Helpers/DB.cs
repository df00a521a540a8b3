using System;
using System.Windows;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data.SQLite;
using WinNotif.Models;

namespace WinNotif.Helpers
{
    /// <summary>
    /// All access to the SQLite file. connectionString must be set before any call. Every method
    /// opens and closes its own connection, so calls share no state.
    /// </summary>
    public static class DB
    {
        public static string connectionString = string.Empty;

        // <summary>
        // GetLanguages method -- read database and return all available Language objects
        // </summary>
        // <returns>List<Language> - the list of found records in the Language table</returns>
        public static List<Language> GetLanguages(int langId)
        {
            List<Language> retLangs = new List<Language>();
            try
            {
                using (SQLiteConnection c = new SQLiteConnection(connectionString))
                {
                    c.Open();
                    // langId is an int, so concatenating it into the SQL yields only digits and a
                    // sign.
                    string sel = "SELECT * FROM Language WHERE Id = " + langId;
                    // 0 means no filter, so every language is returned.
                    if (langId == 0)
                    {
                        sel = "SELECT * FROM Language";
                    }
                    using (SQLiteCommand cmd = new SQLiteCommand(sel, c))
                    {
                        using (SQLiteDataReader r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                Language nextLang = new Language();
                                nextLang.LangTitle = r["LangTitle"].ToString();
                                nextLang.Id = int.Parse(r["Id"].ToString());
                                retLangs.Add(nextLang);
                            }
                        }
                    }
                    c.Close();
                }
            }
            catch(System.Data.SQLite.SQLiteException ex)
            {
                MessageBox.Show(ex.Message, "Error",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                // Any failure here ends the whole process after the message. Callers never see an
                // exception or a partial list.
                Application.Current.Shutdown();
                Process.GetCurrentProcess().Kill();
            }
            catch(System.Exception e)
            {
                MessageBox.Show(e.Message);
                Application.Current.Shutdown();
                Process.GetCurrentProcess().Kill();
            }
            // return Languages list here
            return retLangs;
        }

        // <summary>
        // GetSuggestedAuthors method -- read database and return suggested Author objects
        // </summary>
        // <returns>List<Author> - the list of found records in the Author table</returns>
        public static List<Author> GetSuggestedAuthors()
        {
            List<Author> retAuthors = new List<Author>();
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                // Fixed set of ids. Ids missing from the table are skipped. Rows come back sorted
                // by Name, not in the order listed.
                string sel = "SELECT * FROM Author WHERE Id IN (1, 453, 452, 2, 3) ORDER BY Name";
                using (SQLiteCommand cmd = new SQLiteCommand(sel, c))
                {
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            Author nextAuth = new Author();
                            nextAuth.Name = r["Name"].ToString();
                            nextAuth.Id = int.Parse(r["Id"].ToString());
                            nextAuth.Nationality = r["Nationality"].ToString();
                            // A NULL column converts to an empty string, which maps to -1
                            // (unknown). A non-numeric value makes int.Parse throw.
                            if (!string.IsNullOrEmpty(r["BirthDay"].ToString()))
                            {
                                nextAuth.BirthDay = int.Parse(r["BirthDay"].ToString());
                            }
                            else
                            {
                                nextAuth.BirthDay = -1;
                            }
                            if (!string.IsNullOrEmpty(r["BirthMonth"].ToString()))
                            {
                                nextAuth.BirthMonth = int.Parse(r["BirthMonth"].ToString());
                            }
                            else
                            {
                                nextAuth.BirthMonth = -1;
                            }
                            if (!string.IsNullOrEmpty(r["BirthYear"].ToString()))
                            {
                                nextAuth.BirthYear = int.Parse(r["BirthYear"].ToString());
                            }
                            else
                            {
                                nextAuth.BirthYear = -1;
                            }
                            retAuthors.Add(nextAuth);
                        }
                    }
                }
                c.Close();
            }
            // return Authors list
            return retAuthors;
        }

        // <summary>
        // GetAuthors method -- read database and return all Author objects
        // </summary>
        // <returns>List<Author> - the list of found records in the Author table</returns>
        public static List<Author> GetAuthors(int authorId)
        {
            List<Author> retAuthors = new List<Author>();
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                string sel = "SELECT * FROM Author WHERE Id = " + authorId;
                // 0 means no filter, so every author is returned.
                if (authorId == 0)
                {
                    sel = "SELECT * FROM Author";
                }
                using (SQLiteCommand cmd = new SQLiteCommand(sel, c))
                {
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            Author nextAuth = new Author();
                            nextAuth.Name = r["Name"].ToString();
                            nextAuth.Id = int.Parse(r["Id"].ToString());
                            nextAuth.Nationality = r["Nationality"].ToString();
                            if (!string.IsNullOrEmpty(r["BirthDay"].ToString()))
                            {
                                nextAuth.BirthDay = int.Parse(r["BirthDay"].ToString());
                            }
                            else
                            {
                                nextAuth.BirthDay = -1;
                            }
                            if (!string.IsNullOrEmpty(r["BirthMonth"].ToString()))
                            {
                                nextAuth.BirthMonth = int.Parse(r["BirthMonth"].ToString());
                            }
                            else
                            {
                                nextAuth.BirthMonth = -1;
                            }
                            if (!string.IsNullOrEmpty(r["BirthYear"].ToString()))
                            {
                                nextAuth.BirthYear = int.Parse(r["BirthYear"].ToString());
                            }
                            else
                            {
                                nextAuth.BirthYear = -1;
                            }
                            retAuthors.Add(nextAuth);
                        }
                    }
                }
                c.Close();
            }
            // return Authors list
            return retAuthors;
        }

        // <summary>
        // GetQuotes method -- read database and return Quote objects
        // </summary>
        // <param name="langId">language number as key</param>
        // <param name="authorId">author/quoter number as key</param>
        // <returns>List<Quote> - the list of found records in the Quote table</returns>
        public static List<Quote> GetQuotes(int langId, int authorId)
        {
            List<Quote> retQuotes = new List<Quote>();
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                string sel;
                // 0 in either argument drops that filter. With both 0, all quotes are returned.
                // With both non-zero, both must match.
                if (authorId == 0)
                {
                    if (langId == 0)
                    {
                        sel = "SELECT * FROM Quote";
                    }
                    else
                    {
                        sel = "SELECT * FROM Quote WHERE LanguageId = " + langId;
                    }
                }
                else
                {
                    if (langId == 0)
                    {
                        sel = "SELECT * FROM Quote WHERE AuthorId = " + authorId;
                    }
                    else
                    {
                        sel = "SELECT * FROM Quote WHERE AuthorId = " + authorId +
                            " AND LanguageId = " + langId;
                    }
                }
                using (SQLiteCommand cmd = new SQLiteCommand(sel, c))
                {
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            Quote nextQuote = new Quote();
                            nextQuote.Content = r["Content"].ToString();
                            nextQuote.Id = int.Parse(r["Id"].ToString());
                            nextQuote.AuthorId = int.Parse(r["AuthorId"].ToString());
                            nextQuote.LanguageId = int.Parse(r["LanguageId"].ToString());
                            retQuotes.Add(nextQuote);
                        }
                    }
                }
                c.Close();
            }
            // return matching Quotes list
            return retQuotes;
        }

        // <summary>
        // GetQuotes method -- read database and return Quote objects
        // </summary>
        // <param name="id">quote id number as key</param>
        // <returns>List<Quote> - the list of found records in the Quote table</returns>
        public static List<Quote> GetQuotes(int id)
        {
            List<Quote> retQuotes = new List<Quote>();
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                // Returns zero or one quote, since Id is the key used for updates and deletes.
                string sel = "SELECT * FROM Quote WHERE Id = " + id;
                using (SQLiteCommand cmd = new SQLiteCommand(sel, c))
                {
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            Quote nextQuote = new Quote();
                            nextQuote.Content = r["Content"].ToString();
                            nextQuote.Id = int.Parse(r["Id"].ToString());
                            nextQuote.AuthorId = int.Parse(r["AuthorId"].ToString());
                            nextQuote.LanguageId = int.Parse(r["LanguageId"].ToString());
                            retQuotes.Add(nextQuote);
                        }
                    }
                }
                c.Close();
            }
            // return matching Quotes list
            return retQuotes;
        }

        // <summary>
        // UpdateQuote method -- update a quote in the database
        // </summary>
        // <param name="id">row key</param>
        // <param name="newContent">new quote</param>
        // <param name="newAuthId">new author number</param>
        // <param name="newLangId">new language number</param>
        // <returns>int the number of rows updated, should be 1</returns>
        public static int UpdateQuote(int id, string newContent, int newAuthId, int newLangId)
        {
            int retValue = -1;
            // update record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "UPDATE Quote SET Content = @C, AuthorId = @A, " +
                        "LanguageId = @L WHERE Id = @I";
                    // Prepare runs before the parameters are added. Values are bound when
                    // ExecuteNonQuery runs.
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@C", newContent);
                    cmd.Parameters.AddWithValue("@A", newAuthId);
                    cmd.Parameters.AddWithValue("@L", newLangId);
                    cmd.Parameters.AddWithValue("@I", id);
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException)
                    {
                        MessageBox.Show("Quote content must be unique", "Update failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            // -1 on error, 0 if no row has this Id, otherwise the number of changed rows.
            return retValue;
        }

        // <summary>
        // DeleteQuote method -- delete a quote from database
        // </summary>
        // <param name="id">quote id</param>
        // <returns>int the number of rows deleted, should be 1</returns>
        public static int DeleteQuote(int id)
        {
            int retValue = -1;
            // delete record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "DELETE FROM Quote WHERE Id = @I";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@I", id);
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        MessageBox.Show(ex.Message, "Delete failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // UpdateAuthor method -- update an author in the database
        // </summary>
        // <param name="id">row key</param>
        // <param name="newName">new name</param>
        // <param name="newNationality">new nationality</param>
        // <param name="newDay">new birth day</param>
        // <param name="newMonth">new birth month</param>
        // <param name="newYear">new birth year</param>
        // <returns>int the number of rows updated, should be 1</returns>
        public static int UpdateAuthor(int id, string newName, 
            string newNationality, int newDay, int newMonth, int newYear)
        {
            int retValue = -1;
            // update record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "UPDATE Author SET Name = @Name, " +
                        "Nationality = @Nation, BirthDay = @Day, " +
                        "BirthMonth = @Month, BirthYear = @Year WHERE Id = @Id";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@Name", newName);
                    // A blank or whitespace nationality is stored as NULL, so it reads back as an
                    // empty string.
                    if (string.IsNullOrWhiteSpace(newNationality))
                    {
                        cmd.Parameters.AddWithValue("@Nation", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@Nation", newNationality);
                    }
                    // If any one birth part is -1, all three are stored as NULL. A partial date is
                    // therefore never kept.
                    if ((newDay == -1) ||
                        (newMonth == -1) ||
                        (newYear == -1))
                    {
                        cmd.Parameters.AddWithValue("@Day", DBNull.Value);
                        cmd.Parameters.AddWithValue("@Month", DBNull.Value);
                        cmd.Parameters.AddWithValue("@Year", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@Day", newDay);
                        cmd.Parameters.AddWithValue("@Month", newMonth);
                        cmd.Parameters.AddWithValue("@Year", newYear);
                    }
                    cmd.Parameters.AddWithValue("@Id", id);
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        MessageBox.Show(ex.Message, "Update failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // DeleteAuthor method -- delete an Author from database
        // </summary>
        // <param name="id">Author id</param>
        // <returns>int the number of rows deleted, should be 1</returns>
        public static int DeleteAuthor(int id)
        {
            int retValue = -1;
            // delete record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "DELETE FROM Author WHERE Id = @I";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@I", id);
                    try
                    {
                        // Failures such as constraint errors are shown to the user and -1 is
                        // returned. Nothing is thrown to the caller.
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        MessageBox.Show(ex.Message, "Delete failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // UpdateLang method -- update a language in the database
        // </summary>
        // <param name="id">row key</param>
        // <param name="newLangTitle">new language</param>
        // <returns>int the number of rows updated, should be 1</returns>
        public static int UpdateLang(int id, string newLangTitle)
        {
            int retValue = -1;
            // update record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "UPDATE Language SET LangTitle = @Lang WHERE Id = @Id";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@Lang", newLangTitle);
                    cmd.Parameters.AddWithValue("@Id", id);
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException)
                    {
                        MessageBox.Show("Language name must be unique", "Update failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // DeleteLang method -- delete a language from database
        // </summary>
        // <param name="id">language id</param>
        // <returns>int the number of rows deleted, should be 1</returns>
        public static int DeleteLang(int id)
        {
            int retValue = -1;
            // delete record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "DELETE FROM Language WHERE Id = @I";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@I", id);
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        MessageBox.Show(ex.Message, "Delete failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // AddLang method -- add an language entry to the database.
        // </summary>
        // <param name="langTitle">language title</param>
        // <returns>int the number of rows added, should be 1</returns>
        public static int AddLang(string langTitle)
        {
            int retValue = -1;
            // add record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "INSERT INTO Language(LangTitle) VALUES (@Lang)";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@Lang", langTitle);
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        MessageBox.Show(ex.Message, "Add failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // AddAuthor method -- add an author entry to the database.
        // </summary>
        // <param name="name">author name</param>
        // <param name="nationality">author nationality</param>
        // <param name="day">author's birth day</param>
        // <param name="month">author's birth month</param>
        // <param name="year">author's birth year</param>
        // <returns>int the number of rows added, should be 1</returns>
        public static int AddAuthor(string name, string nationality,
            int day, int month, int year)
        {
            int retValue = -1;
            // add record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "INSERT INTO Author(Name, Nationality, BirthDay, " +
                        "BirthMonth, BirthYear) VALUES (@Name, @Nation, @Day, @Month, @Year)";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@Name", name);
                    if (string.IsNullOrWhiteSpace(nationality))
                    {
                        cmd.Parameters.AddWithValue("@Nation", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@Nation", nationality);
                    }
                    // Same all-or-nothing rule as UpdateAuthor: any unknown part makes all three
                    // NULL.
                    if ((day == -1) ||
                        (month == -1) ||
                        (year == -1))
                    {
                        cmd.Parameters.AddWithValue("@Day", DBNull.Value);
                        cmd.Parameters.AddWithValue("@Month", DBNull.Value);
                        cmd.Parameters.AddWithValue("@Year", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@Day", day);
                        cmd.Parameters.AddWithValue("@Month", month);
                        cmd.Parameters.AddWithValue("@Year", year);
                    }
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        // The return value is still -1 on failure.
                        MessageBox.Show(ex.Message, "Add failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // AddQuote method -- add a quote entry to the database.
        // </summary>
        // <param name="content">quote string value</param>
        // <param name="authId">quote author's id #</param>
        // <param name="langId">quote language id #</param>
        // <returns>int the number of rows added, should be 1</returns>
        public static int AddQuote(string content, int authId, int langId)
        {
            int retValue = -1;
            // add record OK
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    cmd.CommandText = "INSERT INTO Quote(Content, AuthorId, LanguageId) " +
                        "VALUES (@Content, @AuthorId, @LanguageId)";
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@Content", content);
                    cmd.Parameters.AddWithValue("@AuthorId", authId);
                    cmd.Parameters.AddWithValue("@LanguageId", langId);
                    try
                    {
                        retValue = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        MessageBox.Show(ex.Message, "Add failure",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                c.Close();
            }

            return retValue;
        }

        // <summary>
        // GetTotalNumRows method -- look in a named table and return the total number of row
        // </summary>
        // <returns>int the number of rows in the table</returns>
        public static int GetTotalNumRows(string tableName)
        {
            int retVal = -1;

            // Get the count of all rows in the database
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    // COUNT returns 0 for an empty table. The table name is quoted, so it can only
                    // name a table, never add SQL.
                    cmd.CommandText = "SELECT Count(Id) FROM " + QuoteTableName(tableName);
                    cmd.Prepare();
                    retVal = System.Convert.ToInt32(cmd.ExecuteScalar());
                }
                c.Close();
            }

            // return this to the caller
            return retVal;
        }

        // <summary>
        // GetMaxId method -- look in a named table and return the maximum row index
        // </summary>
        // <returns>int the maximum index of rows in the table, -1 if it has no rows</returns>
        public static int GetMaxId(string tableName)
        {
            int retVal = -1;

            // Get the maximum Id in the table
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    // Highest Id currently present. Ids freed by deletes can leave gaps, so the
                    // count and the id range can differ.
                    cmd.CommandText = "SELECT MAX(Id) FROM " + QuoteTableName(tableName);
                    cmd.Prepare();
                    // An empty table gives NULL, and -1 is kept.
                    object id = cmd.ExecuteScalar();
                    if (id != System.DBNull.Value)
                        retVal = System.Convert.ToInt32(id);
                }
                c.Close();
            }

            // return this to the caller
            return retVal;
        }

        // <summary>
        // GetMinId method -- look in a named table and return the min row index
        // </summary>
        // <returns>int the minimum index of rows in the table, -1 if it has no rows</returns>
        public static int GetMinId(string tableName)
        {
            int retVal = -1;

            // Get the minimum Id in the table
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(c))
                {
                    // Lowest Id present. Together with GetMaxId it gives the range for showing
                    // quotes, but ids inside that range may be missing.
                    cmd.CommandText = "SELECT MIN(Id) FROM " + QuoteTableName(tableName);
                    cmd.Prepare();
                    // An empty table gives NULL, and -1 is kept.
                    object id = cmd.ExecuteScalar();
                    if (id != System.DBNull.Value)
                        retVal = System.Convert.ToInt32(id);
                }
                c.Close();
            }

            // return this to the caller
            return retVal;
        }

        // <summary>
        // QuoteTableName method -- quote a table name so it is used only as an identifier
        // </summary>
        private static string QuoteTableName(string tableName)
        {
            // Wraps the name in double quotes and doubles any embedded quote. Example: my"tab
            // becomes "my""tab". A null name becomes "", which matches no table, so the query
            // fails.
            return "\"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}
