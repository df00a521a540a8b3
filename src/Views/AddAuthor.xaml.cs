using System.Windows;
using WinNotif.Models;
using WinNotif.Helpers;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for AddAuthor.xaml
    /// <para>Adding an author</para>
    /// </summary>
    public partial class AddAuthor : Window
    {
        public AddAuthor()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Init whatever control we need
        /// </summary>
        private void Init()
        {
            // The birth boxes start as a new author shows them: -1, the unknown marker.
            Author newAuth = new Author();
            this.txtBirthDay.Text = newAuth.BirthDay.ToString();
            this.txtBirthMonth.Text = newAuth.BirthMonth.ToString();
            this.txtBirthYear.Text = newAuth.BirthYear.ToString();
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
            // The same rule as UpdateAuthor: a box that does not parse stays -1 (unknown), and
            // saving is blocked only when all three fail.
            int day, month, year;

            bool isDayInt = int.TryParse(this.txtBirthDay.Text, out day);
            bool isMonthInt = int.TryParse(this.txtBirthMonth.Text, out month);
            bool isYearInt = int.TryParse(this.txtBirthYear.Text, out year);
            if (!isDayInt) day = -1;
            if (!isMonthInt) month = -1;
            if (!isYearInt) year = -1;

            if (!isDayInt && !isMonthInt && !isYearInt)
            {
                MessageBox.Show("Numeric input for date only.", "Invalid numeric input",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string name = this.txtName.Text.Trim();
            string nationality = this.txtNationality.Text.Trim();

            int addRes = DB.AddAuthor(name, nationality, day, month, year);

            if (addRes > 0)
            {
                MessageBox.Show("Author added.", "Add OK", MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
        }
    }
}
