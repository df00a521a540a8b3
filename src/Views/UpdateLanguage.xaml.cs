/*
 * Edits the title of one language. The constructor keeps the given language and fills the text
 * box, and Save sends the trimmed title with that language's Id to DB.UpdateLang. A confirmation
 * shows only when that call returns more than zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WinNotif.Helpers;
using WinNotif.Models;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for UpdateLanguage.xaml
    /// <para>Updating a language</para>
    /// </summary>
    public partial class UpdateLanguage : Window
    {
        private Language _currentLang;
        public Language CurrentLang
        {
            get { return _currentLang; }
            set { _currentLang = value; }
        }

        public UpdateLanguage()
        {
            InitializeComponent();
        }

        public UpdateLanguage(Language la)
            : this()
        {
            // The chained parameterless constructor runs first, so the text box exists before Init
            // fills it. Init reads the title, so a null language here would throw.
            this.CurrentLang = la;
            Init();
        }

        /// <summary>
        /// Init whatevercontrols we need
        /// </summary>
        private void Init()
        {
            this.txtLangTitle.Text = this.CurrentLang.LangTitle;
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
            string langTitle = this.txtLangTitle.Text.Trim();
            int upRes = DB.UpdateLang(CurrentLang.Id, langTitle);

            // The window stays open after saving, and a result of zero or less shows no message.
            if (upRes > 0)
            {
                MessageBox.Show("Language update.", "Update OK", MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
        }


    }
}
