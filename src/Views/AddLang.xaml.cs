using System.Windows;
using WinNotif.Helpers;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for AddLang.xaml
    /// <para>Adding a language</para>
    /// </summary>
    public partial class AddLang : Window
    {
        public AddLang()
        {
            InitializeComponent();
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
            // DB.AddLang reports a duplicate title itself.
            string langTitle = this.txtLangTitle.Text.Trim();
            int addRes = DB.AddLang(langTitle);

            if (addRes > 0)
            {
                MessageBox.Show("Language added.", "Add OK", MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
        }
    }
}
