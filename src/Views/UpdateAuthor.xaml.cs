using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WinNotif.Models;
using WinNotif.Helpers;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for UpdateAuthor.xaml
    /// <para>Updating and navigating an author</para>
    /// </summary>
    public partial class UpdateAuthor : Window
    {
        /// <summary>
        /// The author shown in the form. Prev and Next replace it, so it can differ from the one
        /// the dialog was opened with.
        /// </summary>
        private Author _currentAuth;
        public Author CurrentAuth
        {
            get { return _currentAuth; }
            set { _currentAuth = value; }
        }

        public UpdateAuthor()
        {
            InitializeComponent();
        }

        public UpdateAuthor(Author au)
            : this()
        {
            this.CurrentAuth = au;
            Init();
        }

        /// <summary>
        /// Init whatever control we need
        /// </summary>
        private void Init()
        {
            this.txtName.Text = this.CurrentAuth.Name;
            this.txtNationality.Text = this.CurrentAuth.Nationality;
            // Birth fields are shown with int ToString, so unknown parts show as -1.
            this.txtBirthDay.Text = this.CurrentAuth.BirthDay.ToString();
            this.txtBirthMonth.Text = this.CurrentAuth.BirthMonth.ToString();
            this.txtBirthYear.Text = this.CurrentAuth.BirthYear.ToString();
            this.txtBlockId.Text = "Id: " + this.CurrentAuth.Id;
        }


        /// <summary>
        /// Cancel button
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Save button
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // A failed TryParse sets its output to 0, so a box that does not parse is set back to
            // -1 (unknown).
            int day = -1, month = -1, year = -1;

            bool isDayInt = int.TryParse(this.txtBirthDay.Text, out day);
            bool isMonthInt = int.TryParse(this.txtBirthMonth.Text, out month);
            bool isYearInt = int.TryParse(this.txtBirthYear.Text, out year);
            if (!isDayInt) day = -1;
            if (!isMonthInt) month = -1;
            if (!isYearInt) year = -1;

            // Saving is blocked only when all three fields fail to parse. If one field is numeric,
            // the others stay -1, so DB.UpdateAuthor stores no birth date.
            if (!isDayInt && !isMonthInt && !isYearInt)
            {
                MessageBox.Show("Numeric input for date only.", "Invalid numeric input",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            int id = CurrentAuth.Id;
            string name = this.txtName.Text.Trim();
            string nationality = this.txtNationality.Text.Trim();

            int upRes = DB.UpdateAuthor(id, name, nationality, day, month, year);

            if (upRes > 0)
            {
                MessageBox.Show("Author updated.", "Update OK", MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Next author
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Ids that hold no author, such as deleted ones, are stepped over.
            int nextId = CurrentAuth.Id;
            do
            {
                nextId = nextId + 1;

                // Past the largest Id, paging wraps to the smallest. For example, with Ids 1 to 5,
                // Next from 5 goes to 1.
                if (nextId > DB.GetMaxId("Author"))
                {
                    nextId = DB.GetMinId("Author");
                }
            }
            while (DB.GetAuthors(nextId).Count == 0);

            CurrentAuth = DB.GetAuthors(nextId).ElementAt(0);
            Init();
        }

        /// <summary>
        /// Prev author
        /// </summary>
        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            int prevId = CurrentAuth.Id;
            do
            {
                prevId = prevId - 1;

                // Before the smallest Id, paging wraps to the largest. With Ids 1 to 5, Prev from 1
                // goes to 5.
                if (prevId < DB.GetMinId("Author"))
                {
                    prevId = DB.GetMaxId("Author");
                }
            }
            while (DB.GetAuthors(prevId).Count == 0);

            CurrentAuth = DB.GetAuthors(prevId).ElementAt(0);
            Init();
        }

    }
}
