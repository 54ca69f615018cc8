/*
 * Runs location searches typed into searchBox within the rectangle set as SearchArea, and reports
 * the chosen result through the Navigate event. Pressing Enter with text starts a SearchProvider
 * search and disables the box until the provider raises SearchCompleted or SearchError. Those
 * handlers move to the UI thread, reset the result list and re-enable the box. A single result is
 * navigated to at once; with several, the user picks one from the list. Clearing the search raises
 * Navigate with a null result.
 */
namespace ZalroTo
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using LocalResources;

    public sealed partial class SearchControl : UserControl
    {
        private SearchProvider _provider = new SearchProvider();
        /// <summary>
        /// True while the box still holds its initial text; only the first focus clears it, and
        /// nothing in this class sets it back.
        /// </summary>
        private bool IsSearchTextDisplayed = true;

        public SearchControl()
        {
            this.InitializeComponent();
            this._provider.SearchCompleted += new EventHandler(this.OnSearchCompleted);
            this._provider.SearchError += new EventHandler<SearchErrorEventArgs>(this.OnSearchError);
        }

        public event EventHandler<NavigateEventArgs> Navigate;

        public static readonly DependencyProperty SearchAreaProperty =
            DependencyProperty.Register("SearchArea", typeof(Rect), typeof(SearchControl));

        public Rect SearchArea
        {
            get { return (Rect)GetValue(SearchAreaProperty); }
            set { SetValue(SearchAreaProperty, value); }
        }

        public void ClearSearching()
        {
            this.searchBox.Text = string.Empty;
            this.ClearResults(string.Empty);
            // Sending a null result tells listeners that the selection was cleared.
            this.NavigateTo(null);
        }

        /// <summary>
        /// Re-enables the search box and hides and empties the result list, leaving status as the
        /// only message shown.
        /// </summary>
        private void ClearResults(string status)
        {
            this.resultsArea.Visibility = Visibility.Collapsed;
            this.searchBox.IsEnabled = true;
            this.searchResults.ItemsSource = null;
            this.statusLabel.Text = status;
        }

        private void OnClearResultsClick(object sender, RoutedEventArgs e)
        {
            this.ClearSearching();
        }

        private void OnResultButtonClick(object sender, RoutedEventArgs e)
        {
            SearchResult result = ((Button)sender).DataContext as SearchResult;
            if (result != null)
            {
                this.NavigateTo(result);
            }
        }

        #region UI Event

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Both flags are reset to true on every key, so each refusal below lasts only until
            // the next key press in the box.
            this.searchBox.WantsEnterKeyDown = true;
            this.searchBox.WantsEscapeKeyDown = true;

            if (e.Key == Key.Return)
            {
                this.resultsArea.Visibility = Visibility.Collapsed;

                string searchText = (this.searchBox.Text ?? string.Empty).Trim();
                if (searchText.Length == 0)
                {
                    this.statusLabel.Text = LocalResources.WpfControlsRes.PleaseEnterSearchTerm;
                    // An empty or whitespace-only Enter press shows a prompt and stops claiming
                    // the next Enter key through WantsKeyDown.
                    this.searchBox.WantsEnterKeyDown = false;
                    return;
                }

                // The box is locked and "Searching" shown only when the provider accepts the
                // request; otherwise the box stays enabled and the status unchanged.
                if (this._provider.Search(searchText, this.SearchArea))
                {
                    this.searchBox.IsEnabled = false;
                    this.statusLabel.Text = LocalResources.WpfControlsRes.Searching;
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape drops keyboard focus and stops claiming the next Escape key.
                Keyboard.ClearFocus();
                this.searchBox.WantsEscapeKeyDown = false;
            }
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.searchBox.WantsEnterKeyDown = true;
            this.searchBox.WantsEscapeKeyDown = true;

            if (this.IsSearchTextDisplayed)
            {
                this.IsSearchTextDisplayed = false;
                this.searchBox.FontStyle = FontStyles.Normal;
                this.searchBox.Text = "";
            }
        }

        #endregion UI Event

        #region Search Completion

        /// <summary>
        /// Invoke blocks the raising thread until the UI has shown the results, while the error
        /// handler below only queues its work.
        /// </summary>
        private void OnSearchCompleted(object sender, EventArgs e)
        {
            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                this.Dispatcher.Invoke(new Action<object, EventArgs>(this.OnSearchCompleted), new object[] { sender, e });
                return;
            }

            // The "no result" status is set first and stays only when the result array is empty;
            // otherwise it is blanked below.
            this.ClearResults(LocalResources.WpfControlsRes.NoSearchResult);
            SearchResult[] results = this._provider.Results;
            if (results.Length == 0) return;

            this.searchResults.ItemsSource = results;
            this.statusLabel.Text = string.Empty;
            this.resultsArea.Visibility = Visibility.Visible;
            this.resultsArea.IsExpanded = true;

            // Exactly one result is navigated to without waiting for a click; the list stays
            // filled but its expander is collapsed by NavigateTo.
            if (results.Length == 1)
            {
                this.NavigateTo(results[0]);
            }
        }

        private void OnSearchError(object sender, SearchErrorEventArgs e)
        {
            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                this.Dispatcher.BeginInvoke(new Action<object, SearchErrorEventArgs>(this.OnSearchError), new object[] { sender, e });
                return;
            }
            // The provider's error text becomes the status, and the box is enabled again.
            this.ClearResults(e.Error);
        }

        private void NavigateTo(SearchResult result)
        {
            this.resultsArea.IsExpanded = false;
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot make the call fail.
            EventHandler<NavigateEventArgs> handler = this.Navigate;
            if (handler != null)
            {
                handler(this, new NavigateEventArgs(result));
            }
        }

        #endregion Search Completion
    }

    /// <summary>
    /// Carries the selected search result, or null when the search was cleared.
    /// </summary>
    public sealed class NavigateEventArgs : EventArgs
    {
        internal NavigateEventArgs(SearchResult result)
        {
            this.Result = result;
        }

        public SearchResult Result { get; private set; }
    }
}
