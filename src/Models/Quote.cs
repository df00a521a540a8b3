/*
 * Holds one Quote row; DB.GetQuotes fills all four properties by column name, and DB.AddQuote and
 * DB.UpdateQuote write Content, AuthorId and LanguageId back as parameters.
 */
namespace WinNotif.Models
{
    public class Quote
    {
        private string _content;
        /// <summary>
        /// DB.GetQuotes(int id) matches this key exactly, so its list has at most one item when Id
        /// is unique.
        /// </summary>
        private int _id;
        /// <summary>
        /// In DB.GetQuotes(langId, authorId), an authorId of 0 drops the author filter; for
        /// example, (2, 0) returns every quote with LanguageId 2.
        /// </summary>
        private int _authorId;
        private int _languageId;

        // <summary>
        // Quote text
        // </summary>
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }
 
        // <summary>
        // Quote id key
        // </summary>
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        // <summary>
        // Quote author id value
        // </summary>
        public int AuthorId
        {
            get
            {
                return _authorId;
            }
            set
            {
                _authorId = value;
            }
        }

        // <summary>
        // Quote language id value
        // </summary>
        public int LanguageId
        {
            get
            {
                return _languageId;
            }
            set
            {
                _languageId = value;
            }
        }
    }
}
