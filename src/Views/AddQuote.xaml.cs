/*
 * Lets the user write a new quote, pick its author and language from lists loaded from the
 * database, and store it through DB.AddQuote. Init fills both combo boxes once, at construction;
 * the save handler reads whatever is selected at click time and sends the trimmed text with the
 * two Ids.
 */
using System.Collections.Generic;
using System.Windows;
using WinNotif.Models;
using WinNotif.Helpers;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for AddQuote.xaml
    /// <para>Adding a quote</para>
    /// </summary>
    public partial class AddQuote : Window
    {
        public AddQuote()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Init whatever control we need
        /// </summary>
        private void Init()
        {
            // The suggested authors come first, then every author.
            List<Author> authors = DB.GetSuggestedAuthors();
            // An Id of 0 asks GetAuthors for all authors, not for one.
            authors.AddRange(DB.GetAuthors(0));
            this.comboxAuthors.ItemsSource = authors;
            this.comboxLangs.ItemsSource = DB.GetLanguages(0);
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
            // The as cast gives null when nothing is selected, and the check below turns that into
            // a prompt.
            Author auth = this.comboxAuthors.SelectedItem as Author;
            Language lang = this.comboxLangs.SelectedItem as Language;

            if (auth == null || lang == null)
            {
                MessageBox.Show("Need to select an author and a language first.", "Which one?",
                    MessageBoxButton.OK, MessageBoxImage.Question);
                return;
            }

            // The window stays open after saving, so several quotes can be added in a row; a
            // result of 0 or less shows nothing here.
            int addRes = DB.AddQuote(this.txtContent.Text.Trim(), auth.Id, lang.Id);

            if (addRes > 0)
            {
                MessageBox.Show("Quote added.", "Add OK", MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
        }
    }
}
