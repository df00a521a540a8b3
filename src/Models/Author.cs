using System;

namespace WinNotif.Models
{
    /// <summary>
    /// Plain data holder for one Author row. Birth parts use -1 to mean "not known", matching NULL
    /// columns in the table.
    /// </summary>
    public class Author
    {
        private int _id;
        private string _name;
        private string _nationality;
        /// <summary>
        /// -1 is the "unknown" marker. DB reads store -1 for a NULL column, and the write methods
        /// turn -1 back into NULL.
        /// </summary>
        private int _birthDay = -1;
        private int _birthMonth = -1;
        private int _birthYear = -1;

        // <summary>
        // Author id key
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
        // Author name
        // </summary>
        public string Name
        {
            get 
            { 
                return _name; 
            }
            set
            {
                _name = value;
            }
        }

        // <summary>
        // Author nationality
        // </summary>
        public string Nationality
        {
            get 
            { 
                return _nationality; 
            }
            set
            {
                _nationality = value;
            }
        }

        //<summary>
        // Author DOB day
        // </summary>
        public int BirthDay
        {
            get
            {
                return _birthDay;
            }
            set
            {
                _birthDay = value;
            }
        }

        //<summary>
        // Author DOB month
        // </summary>
        public int BirthMonth
        {
            get
            {
                return _birthMonth;
            }
            set
            {
                _birthMonth = value;
            }
        }

        //<summary>
        // Author DOB year
        // </summary>
        public int BirthYear
        {
            get
            {
                return _birthYear;
            }
            set
            {
                _birthYear = value;
            }
        }

        // <summary>
        // Convenience UI version of BirthDay
        // </summary>
        public string Day
        {
            get
            {
                // Negative means unknown, so the UI shows an empty field rather than "-1".
                if (BirthDay < 0)
                {
                    return string.Empty;
                }
                return BirthDay.ToString();
            }
        }

        // <summary>
        // Convenience UI version of BirthMonth
        // </summary>
        public string Month
        {
            get
            {
                if (BirthMonth < 0)
                {
                    return string.Empty;
                }
                return BirthMonth.ToString();
            }
        }

        // <summary>
        // Convenience UI version of BirthYear
        // </summary>
        public string Year
        {
            get
            {
                if (BirthYear < 0)
                {
                    return string.Empty;
                }
                return BirthYear.ToString();
            }
        }

        // <summary>
        // Calculated DOB property in a short data string format
        // </summary>
        public string DOB
        {
            get
            {
                // All three parts must be known. A partial date yields an empty string rather than
                // a guess.
                if ((BirthDay > -1) &&
                    (BirthMonth > -1) &&
                    (BirthYear > -1))
                {
                    // DateTime validates the parts. An impossible combination such as month 13 or
                    // day 31 in April throws ArgumentOutOfRangeException here.
                    DateTime dob = new DateTime(BirthYear, BirthMonth, BirthDay);
                    // Example: year 1564, month 4, day 23 gives "04/23/1564". The '/' is the
                    // current culture's date separator, so other cultures may show a different
                    // character.
                    return string.Format("{0:MM/dd/yyyy}", dob);
                }
                return string.Empty;
            }
        }

        // <summary>
        // Author info for the ComboBox Content
        // </summary>
        public string AuthInfo
        {
            get
            {
                // Example: Id 7, Name "Seneca" gives "7 : Seneca". A null Name gives "7 : ".
                return this.Id + " : " + this.Name;
            }
        }
    }
}
