using System.Collections.Generic;
using System.Windows;
using WinNotif.Models;
using WinNotif.Helpers;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for UpdateQuote.xaml
    /// <para>Updating a quote</para>
    /// </summary>
    public partial class UpdateQuote : Window
    {
        /// <summary>
        /// The quote being edited. Only its Id and the new values are sent on save.
        /// </summary>
        private Quote _currentQuote;
        public Quote CurrentQuote
        {
            get { return _currentQuote; }
            set { _currentQuote = value; }
        }

        public UpdateQuote(Quote qu)
        {
            InitializeComponent();
            this.CurrentQuote = qu;
            Init();
        }

        /// <summary>
        /// Init whatever control we need
        /// </summary>
        private void Init()
        {
            // The same lists as AddQuote, with the quote's author and language selected by Id.
            List<Author> authors = DB.GetSuggestedAuthors();
            authors.AddRange(DB.GetAuthors(0));
            this.comboxAuthors.ItemsSource = authors;
            this.comboxLangs.ItemsSource = DB.GetLanguages(0);
            this.txtContent.Text = this.CurrentQuote.Content;
            this.comboxAuthors.SelectedValue = this.CurrentQuote.AuthorId;
            this.comboxLangs.SelectedValue = this.CurrentQuote.LanguageId;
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
            Author auth = this.comboxAuthors.SelectedItem as Author;
            Language lang = this.comboxLangs.SelectedItem as Language;

            if (auth == null || lang == null)
            {
                MessageBox.Show("Need to select an author and a language first.", "Which one?",
                    MessageBoxButton.OK, MessageBoxImage.Question);
                return;
            }

            int upRes = DB.UpdateQuote(this.CurrentQuote.Id, this.txtContent.Text.Trim(),
                auth.Id, lang.Id);

            if (upRes > 0)
            {
                MessageBox.Show("Quote updated.", "Update OK", MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
        }
    }
}
