using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using WinNotif.Helpers;
using WinNotif.Models;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for QuotesManager.xaml
    /// </summary>
    public partial class QuotesManager : Window
    {
        /// <summary>
        /// Window listing authors and their quotes, filtered by language, author and search text.
        /// Every add, edit or delete dialog is modal, and the lists are rebuilt once it closes.
        /// </summary>
        public QuotesManager()
        {
            this.InitializeComponent();
            Init();
            ShowInfo();
        }

        /// <summary>
        /// Show some info
        /// </summary>
        private void ShowInfo()
        {
            // The totals come from whole-table counts, so they ignore the language, author and
            // text filters.
            this.txtBlockInfoAuths.Text = "Total authors: " + DB.GetTotalNumRows("Author");
            this.txtBlockInfoQuotes.Text = "Total quotes: " + DB.GetTotalNumRows("Quote");
        }

        #region methods

        /// <summary>
        /// Init whatever we need
        /// </summary>
        private void Init()
        {
            InitLang();
            InitAuthor();
        }

        /// <summary>
        /// Initialize the language drop down list
        /// </summary>
        private void InitLang()
        {
            // The "all" entry uses Id 0, and the edit and delete handlers refuse any language with
            // Id 0 or below, so it can never be renamed or deleted.
            var langs = DB.GetLanguages(0);
            Language allLangs = new Language()
            {
                Id = 0,
                LangTitle = "--- ALL languages ---"
            };

            langs.Insert(0, allLangs);
            this.comboxLangs.ItemsSource = langs;
            // Index 0 is the "all" entry, so the first real language is preselected. With no
            // languages in the table, index 1 is out of range and the selection stays empty.
            // Setting the index raises SelectionChanged, which repopulates the quotes.
            this.comboxLangs.SelectedIndex = 1; // default
        }

        /// <summary>
        /// Initialize author list
        /// </summary>
        private void InitAuthor()
        {
            // Author Id 0 marks the "--- ALL authors ---" entry. The update path refuses it, but
            // the delete path passes it through.
            var authors = DB.GetAuthors(0);
            Author allAuths = new Author()
            {
                Id = 0,
                Name = "--- ALL authors ---"
            };

            authors.Insert(0, allAuths);
            // A new list object is assigned on every call, so the filter must be attached again to
            // its default view. Otherwise the author filter text would stop applying after a
            // reload.
            this.listViewAuthors.ItemsSource = authors;

            var view = CollectionViewSource.GetDefaultView(this.listViewAuthors.ItemsSource);
            view.Filter = this.AuthorFilterPredicate;
        }

        /// <summary>
        /// Populate quotes, deling with language and author filters
        /// </summary>
        private void PopulateQuotes()
        {
            // The selected language's Id is passed to the query. The "all" entry has Id 0, and with
            // no language selected -1 matches no quote.
            int langId = (this.comboxLangs.SelectedItem as Language)?.Id ?? -1;
            Author auth = this.listViewAuthors.SelectedItem as Author;

            // With no author selected, the quote list and its filter box are left as they were, so
            // stale quotes can stay visible after a language change.
            if (auth != null)
            {
                int authorId = auth.Id;

                // Each call replaces ItemsSource, so the quote filter is reattached below, just as
                // in InitAuthor.
                this.listViewQuotes.ItemsSource = DB.GetQuotes(langId, authorId);
                var view = CollectionViewSource.GetDefaultView(this.listViewQuotes.ItemsSource);
                view.Filter = this.QuoteFilterPredicate;

                // The quote filter box starts disabled and is only enabled once there is a quote
                // list for its view.
                this.txtBoxQuoteFilter.IsEnabled = true;
            }
        }

        #endregion methods

        #region events

        #region language combo box

        /// <summary>
        /// Language selection event: update quotes list
        /// </summary>
        private void comboxLangs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PopulateQuotes();
        }

        #endregion language combo box

        #region authors

        /// <summary>
        /// Author list view click event: update quotes list
        /// </summary>
        private void listViewAuthors_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Left-button-up is used instead of SelectionChanged, so selecting an author with the
            // keyboard does not reload the quotes.
            PopulateQuotes();
        }

        /// <summary>
        /// Filter listViewAuthors when text changed in txtBoxAuthorFilter
        /// </summary>
        private void txtBoxAuthorFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Refresh re-runs AuthorFilterPredicate over every item. The predicate reads the text
            // box directly, so nothing else has to be passed along.
            var view = CollectionViewSource.GetDefaultView(this.listViewAuthors.ItemsSource);
            view.Refresh();
        }


        /// <summary>
        /// Author list filter predicate.
        /// </summary>
        private bool AuthorFilterPredicate(object item)
        {
            // An empty filter keeps every item, including the "ALL authors" entry. Any other text
            // drops that entry unless its name contains the text.
            if (string.IsNullOrEmpty(this.txtBoxAuthorFilter.Text))
                return true;
            // Case-insensitive substring match. For example, "tol" matches "Tolstoy".
            return (item as Author).Name.IndexOf(this.txtBoxAuthorFilter.Text, System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        #endregion authors

        #region quotes

        /// <summary>
        /// Quote list filter predicate
        /// </summary>
        private bool QuoteFilterPredicate(object item)
        {
            if (string.IsNullOrEmpty(this.txtBoxQuoteFilter.Text))
                return true;
            // Matches the same way as the author filter, but against the quote's Content.
            return (item as Quote).Content.IndexOf(this.txtBoxQuoteFilter.Text, System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Filter listViewQuotes when text changed in txtBoxQuoteFilter
        /// </summary>
        private void txtBoxQuoteFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Before the first PopulateQuotes call ItemsSource is null, which is why this box
            // starts disabled.
            var view = CollectionViewSource.GetDefaultView(this.listViewQuotes.ItemsSource);
            view.Refresh();
        }

        #endregion quotes

        #region menu commands

        /// <summary>
        /// Exit click
        /// </summary>
        private void menuExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Increase font size
        /// </summary>
        private void menuIncreaseFontSize_Click(object sender, RoutedEventArgs e)
        {
            this.txtBoxAuthorFilter.FontSize++;
            this.txtBoxQuoteFilter.FontSize++;
            this.listViewAuthors.FontSize++;
            this.listViewQuotes.FontSize++;
        }

        /// <summary>
        /// Decrease font size
        /// </summary>
        private void menuDecreaseFontSize_Click(object sender, RoutedEventArgs e)
        {
            // All four controls are checked together so they shrink in step, and none can be set
            // to a size of 0 or less. The decrement stops once any one of them is at 1.
            if (this.txtBoxAuthorFilter.FontSize > 1.0 &&
                this.txtBoxQuoteFilter.FontSize > 1.0 &&
                this.listViewAuthors.FontSize > 1.0 &&
                this.listViewQuotes.FontSize > 1.0)
            {
                this.txtBoxAuthorFilter.FontSize--;
                this.txtBoxQuoteFilter.FontSize--;
                this.listViewAuthors.FontSize--;
                this.listViewQuotes.FontSize--;
            }
        }

        #endregion menu commands

        #region quote list


        /// <summary>
        /// Double click to update quote
        /// </summary>
        private void listViewQuotes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            UpdateQuo();
        }

        #endregion quote list

        #region menu quote

        /// <summary>
        /// Update quote from context menu
        /// </summary>
        private void menuContextEditQuote_Click(object sender, RoutedEventArgs e)
        {
            UpdateQuo();
        }

        /// <summary>
        /// Update quote
        /// </summary>
        private void UpdateQuo()
        {
            // Editing is modal and the quote list is reloaded afterwards, whether or not the
            // dialog saved anything.
            Quote selectedQuo = this.listViewQuotes.SelectedItem as Quote;

            if (selectedQuo != null)
            {
                UpdateQuote upQuote = new UpdateQuote(selectedQuo);
                upQuote.ShowDialog();
                PopulateQuotes();
            }
        }

        /// <summary>
        /// Update quote from the menu
        /// </summary>
        private void menuEditQuote_Click(object sender, RoutedEventArgs e)
        {
            UpdateQuo();
        }

        /// <summary>
        /// Delete selected quote from context menu
        /// </summary>
        private void menuContextDeleteQuote_Click(object sender, RoutedEventArgs e)
        {
            DeleteQuote();
        }

        /// <summary>
        /// Delete quote from menu
        /// </summary>
        private void menuDelQuote_Click(object sender, RoutedEventArgs e)
        {
            DeleteQuote();
        }

        /// <summary>
        /// Delete quote
        /// </summary>
        private void DeleteQuote()
        {
            Quote selectedQuo = this.listViewQuotes.SelectedItem as Quote;

            if (selectedQuo != null)
            {
                // Only a positive row count is reported as success. Zero rows affected shows no
                // message at all.
                int delRes = DB.DeleteQuote(selectedQuo.Id);

                if (delRes > 0)
                {
                    MessageBox.Show("Quote deleted.", "Delete OK", MessageBoxButton.OK, MessageBoxImage.Information);
                    PopulateQuotes();
                    ShowInfo();
                }
            }
            else
            {
                MessageBox.Show("Need to select a quote first.", "Which one?", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        #endregion Menu quote

        #region menu author

        /// <summary>
        /// Edit author - context menu
        /// </summary>
        private void menuContextEditAuthor_Click(object sender, RoutedEventArgs e)
        {
            UpdateAuth();
        }

        /// <summary>
        /// Edit author - menu
        /// </summary>
        private void menuEditAuthor_Click(object sender, RoutedEventArgs e)
        {
            UpdateAuth();
        }

        /// <summary>
        /// Double click on author
        /// </summary>
        private void listViewAuthors_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            UpdateAuth();
        }

        /// <summary>
        /// Apply author update
        /// </summary>
        private void UpdateAuth()
        {
            Author selectedAuth = this.listViewAuthors.SelectedItem as Author;
            // The "ALL authors" entry (Id 0) opens no dialog, since it has no database row.
            if (selectedAuth != null && selectedAuth.Id != 0)
            {
                UpdateAuthor upAuthor = new UpdateAuthor(selectedAuth);
                upAuthor.ShowDialog();
                // InitAuthor rebuilds the list, so the previous selection is lost and the quote
                // list is not refreshed here.
                InitAuthor(); // update
            }
        }

        /// <summary>
        /// Delete author from menu
        /// </summary>
        private void menuDelAuthor_Click(object sender, RoutedEventArgs e)
        {
            DeleteAuthor();
        }

        /// <summary>
        /// Delete selected author from context menu
        /// </summary>
        private void menuContextDeleteAuthor_Click(object sender, RoutedEventArgs e)
        {
            DeleteAuthor();
        }

        private void DeleteAuthor()
        {
            Author selectedAuth = this.listViewAuthors.SelectedItem as Author;

            if (selectedAuth != null)
            {
                int delRes = DB.DeleteAuthor(selectedAuth.Id);

                if (delRes > 0)
                {
                    MessageBox.Show("Author deleted.", "Delete OK", MessageBoxButton.OK, MessageBoxImage.Information);
                    // The author list is rebuilt and the totals updated. The quote list goes back to
                    // its empty start, as no author is selected now.
                    InitAuthor(); // update
                    ShowInfo();
                    this.listViewQuotes.ItemsSource = null;
                    this.txtBoxQuoteFilter.IsEnabled = false;
                }
            }
            else
            {
                MessageBox.Show("Need to select an author first.", "Which one?", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        #endregion Menu author

        #region menu language

        /// <summary>
        /// Edit language, currently selected
        /// </summary>
        private void menuEditLang_Click(object sender, RoutedEventArgs e)
        {
            // Id 0 is the "all" entry from InitLang. Ids at or below zero are ignored without a
            // message.
            Language selectedLang = this.comboxLangs.SelectedItem as Language;

            if (selectedLang != null && selectedLang.Id > 0)
            {
                UpdateLanguage upWin = new UpdateLanguage(selectedLang);
                upWin.ShowDialog();
                // InitLang puts the selection back on index 1, not on the language that was just
                // edited.
                InitLang(); // update
            }
        }

        /// <summary>
        /// Reload lists and info
        /// </summary>
        private void menuRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Reloads both lists. Language selection returns to index 1 and the author selection
            // is cleared.
            Init();
            ShowInfo();
        }

        /// <summary>
        /// Delete a language along with all the quotes for that language
        /// </summary>
        private void menuDelLang_Click(object sender, RoutedEventArgs e)
        {
            Language selectedLang = this.comboxLangs.SelectedItem as Language;

            // The "all" entry (Id 0) is treated the same as no selection and gets the "select
            // first" prompt.
            if (selectedLang != null && selectedLang.Id > 0)
            {
                int delRes = DB.DeleteLang(selectedLang.Id);

                if (delRes > 0)
                {
                    MessageBox.Show("Language deleted.", "Delete OK", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Its quotes go too, so the totals are refreshed.
                    InitLang(); // update
                    ShowInfo();
                }
            }
            else
            {
                MessageBox.Show("Need to select a language first.", "Which one?", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        #endregion menu language


        #region menu new quote

        /// <summary>
        /// Add new language
        /// </summary>
        private void menuAddNewLang_Click(object sender, RoutedEventArgs e)
        {
            AddLang addLang = new AddLang();
            addLang.ShowDialog();
            InitLang(); // update
        }

        /// <summary>
        /// Add a new author
        /// </summary>
        private void menuAddNewAuthor_Click(object sender, RoutedEventArgs e)
        {
            AddAuthor addAuth = new AddAuthor();
            addAuth.ShowDialog();
            InitAuthor();
            ShowInfo();
        }

        /// <summary>
        /// Add a new quote
        /// </summary>
        private void menuAddNewQuote_Click(object sender, RoutedEventArgs e)
        {
            AddQuote addQuo = new AddQuote();
            addQuo.ShowDialog();
            // A new quote may change both lists, so both are rebuilt.
            Init(); // update
            ShowInfo();
        }

        #endregion menu new quote

        /// <summary>
        /// User guide binding
        /// </summary>
        private void menuUserGuide_Click(object sender, RoutedEventArgs e)
        {
            UserGuide guidewin = new UserGuide();
            guidewin.ShowDialog();
        }

        #endregion events
    }
}
