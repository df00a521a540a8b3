using System;
using System.Collections.Generic;
using System.Windows;
using H.NotifyIcon;
using WinNotif.Helpers;
using WinNotif.Models;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for Main.xaml
    /// <para>Shows a random quote and sends it to the tray</para>
    /// </summary>
    public partial class Main : Window
    {
        /// <summary>
        /// Longest title and text that a tray balloon holds.
        /// </summary>
        private const int MaxBalloonTitle = 63;
        private const int MaxBalloonText = 255;

        private readonly Random _random = new Random();
        private readonly TaskbarIcon _trayIcon;

        public Main()
        {
            InitializeComponent();
            // Not part of the window's tree, so it has to be created by hand.
            _trayIcon = new TaskbarIcon()
            {
                Icon = System.Drawing.SystemIcons.Information,
                ToolTipText = "WinNotif"
            };
            _trayIcon.ForceCreate(false);
            ShowRandomQuote();
        }

        /// <summary>
        /// Show a random quote and its author, in the window and in the tray
        /// </summary>
        private void ShowRandomQuote()
        {
            // An empty table has no range to pick from: GetMinId and GetMaxId give -1.
            if (DB.GetTotalNumRows("Quote") == 0)
            {
                this.txtBlockQuote.Text = "No quotes yet: add some in the quotes manager.";
                this.txtBlockAuthor.Text = string.Empty;
                return;
            }

            // Ids inside the range may be missing, so pick again on a gap.
            int minId = DB.GetMinId("Quote");
            int maxId = DB.GetMaxId("Quote");
            List<Quote> found;
            do
            {
                found = DB.GetQuotes(_random.Next(minId, maxId + 1));
            }
            while (found.Count == 0);

            Quote quote = found[0];
            Author author = DB.GetAuthors(quote.AuthorId)[0];
            this.txtBlockQuote.Text = quote.Content;
            this.txtBlockAuthor.Text = author.Name;
            _trayIcon.ShowNotification(author.Name.FirstNCharacters(MaxBalloonTitle),
                quote.Content.FirstNCharacters(MaxBalloonText));
        }

        /// <summary>
        /// Next quote button
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            ShowRandomQuote();
        }

        /// <summary>
        /// Quotes manager button
        /// </summary>
        private void btnQuotesManager_Click(object sender, RoutedEventArgs e)
        {
            QuotesManager manager = new QuotesManager();
            manager.ShowDialog();
        }

        /// <summary>
        /// Take the icon out of the tray with the window
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            _trayIcon.Dispose();
        }
    }
}
