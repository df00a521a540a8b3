/*
 * Holds one Language row; DB.GetLanguages fills Id and LangTitle from the matching columns.
 */
namespace WinNotif.Models
{
    public class Language
    {
        /// <summary>
        /// DB.GetLanguages and DB.GetQuotes treat an id of 0 as no filter, returning every row.
        /// </summary>
        private int _id;
        private string _langTitle;

        // <summary>
        // Language id key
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
        // Language title
        // </summary>
        public string LangTitle
        {
            get
            {
                return _langTitle;
            }
            set
            {
                _langTitle = value;
            }
        }
    }
}
