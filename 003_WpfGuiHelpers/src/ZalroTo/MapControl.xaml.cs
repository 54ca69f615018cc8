/*
 * Hosts a tile map with a search box, a marker for the selected position and an animated zoom
 * overlay. Setting SelectedLatitude or SelectedLongitude from outside re-centres the map, deferred
 * to the Loaded event if the control is not loaded yet. Search results and double-clicks set both
 * coordinates under the shared lockCoords flag, then centre the map once themselves. Tile download
 * progress from TileGenerator is passed to the UI thread and shown as a progress bar and label.
 * Zoom commands show a snapshot of the map that a named storyboard animates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using System.Windows.Navigation;
using System.Globalization;

namespace ZalroTo
{
    /// <summary>
    /// The main map control.
    /// </summary>
    public partial class MapControl : UserControl
    {
        public MapControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the image cache path for the user control.
        /// </summary>
        public string ImageCacheFolder
        {
            get { return (string)GetValue(ImageCacheFolderProperty); }
            set { SetValue(ImageCacheFolderProperty, value); }
        }
        /// <summary>
        /// Defaults to the relative folder name "ImageCache"; the value is copied into
        /// TileGenerator.CacheFolder on load, so a later change does not reach TileGenerator until
        /// the next load.
        /// </summary>
        public static DependencyProperty ImageCacheFolderProperty =
            DependencyProperty.RegisterAttached("ImageCacheFolder", typeof(string), typeof(MapControl),
            new FrameworkPropertyMetadata("ImageCache"));

        /// <summary>
        /// Gets or sets the latitude position on the map control.
        /// </summary>
        public double SelectedLatitude
        {
            get { return (double)GetValue(SelectedLatitudeProperty); }
            set { SetValue(SelectedLatitudeProperty, value); }
        }
        public static DependencyProperty SelectedLatitudeProperty =
            DependencyProperty.RegisterAttached("SelectedLatitude", typeof(double), typeof(MapControl),
            new FrameworkPropertyMetadata(0.0, OnSelectedLatitudeChanged));

        /// <summary>
        /// Static, so it is shared by every MapControl instance; while true, both coordinate change
        /// callbacks return at once, which lets code set latitude and longitude together without
        /// two separate re-centrings.
        /// </summary>
        static bool lockCoords = false;

        /// <summary>
        /// Clears the marker tooltip, because a coordinate set from outside no longer matches the
        /// name of the last search result.
        /// </summary>
        private static void OnSelectedLatitudeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (lockCoords) return;

            var m = d as MapControl;
            m.searchMarker.ToolTip = null;
            // Before Loaded, centering waits for the Loaded event instead of running during
            // property setup.
            if (!m.IsLoaded)
            {
                // The handler removes itself before centering, so it runs only once; if both
                // coordinates change before load, two such handlers are queued and each centres
                // once.
                RoutedEventHandler onLoaded = null;
                onLoaded = (s, a) => { m.Loaded -= onLoaded; m.ZoomToSelectedPosition(Size.Empty); };
                m.Loaded += onLoaded;
            }
            else
            {
                m.ZoomToSelectedPosition(Size.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the longitude position on the map control.
        /// </summary>
        public double SelectedLongitude
        {
            get { return (double)GetValue(SelectedLongitudeProperty); }
            set { SetValue(SelectedLongitudeProperty, value); }
        }
        public static DependencyProperty SelectedLongitudeProperty =
            DependencyProperty.RegisterAttached("SelectedLongitude", typeof(double), typeof(MapControl),
            new FrameworkPropertyMetadata(0.0, OnSelectedLongitudeChanged));

        /// <summary>
        /// Mirrors OnSelectedLatitudeChanged, so a change to either coordinate re-centres on the
        /// current pair.
        /// </summary>
        private static void OnSelectedLongitudeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (lockCoords) return;

            var m = d as MapControl;
            m.searchMarker.ToolTip = null;
            if (!m.IsLoaded)
            {
                RoutedEventHandler onLoaded = null;
                onLoaded = (s, a) => { m.Loaded -= onLoaded; m.ZoomToSelectedPosition(Size.Empty); };
                m.Loaded += onLoaded;
            }
            else
            {
                m.ZoomToSelectedPosition(Size.Empty);
            }
        }

        void MapControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands the cache folder to TileGenerator before any centering, because
            // ZoomToSelectedPosition does nothing while TileGenerator.CacheFolder is null.
            TileGenerator.CacheFolder = ImageCacheFolder;
            TileGenerator.ImageDownloadingProgress += new EventHandler<DownloadProgressEventArgs>(this.OnImageDownloadingProgress);
        }

        void MapControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A newly built delegate still removes the earlier subscription, because delegates
            // with the same target and method compare equal.
            TileGenerator.ImageDownloadingProgress -= new EventHandler<DownloadProgressEventArgs>(this.OnImageDownloadingProgress);
        }

        /// <summary>
        /// Opens the link's absolute URI with the system's default handler for that URI.
        /// </summary>
        private void OnHyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
        }

        private void OnImageDownloadingProgress(object sender, DownloadProgressEventArgs e)
        {
            // Download events may be raised off the UI thread; the call is queued back to the
            // dispatcher, and because the handler reads TileGenerator.DownloadCount rather than
            // the event data, it shows the count at the time it runs.
            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                this.Dispatcher.BeginInvoke(new Action(() => this.OnImageDownloadingProgress(sender, e)));
                return;
            }

            if (TileGenerator.DownloadCount == 0)
            {
                this.label.Text = "";
                this.label.Visibility = Visibility.Hidden;
                this.progress.Visibility = Visibility.Hidden;
                // Resets the peak so the next batch of downloads measures its progress from its
                // own size.
                _maxDownload = -1;
            }
            else
            {
                // _maxDownload keeps the highest pending count seen since the queue last emptied.
                // Example: peak 8 and 2 still pending gives 100 - 200/8 = 75 percent.
                if (this._maxDownload < TileGenerator.DownloadCount)
                {
                    this._maxDownload = TileGenerator.DownloadCount;
                }
                this.progress.Value = 100.0 - ((TileGenerator.DownloadCount * 100.0) / this._maxDownload);
                this.progress.Visibility = Visibility.Visible;

                // Appends 's' for any count other than one and a space for exactly one, so
                // "Downloading 1 item " and "Downloading 3 items".
                this.label.Text = string.Format(CultureInfo.CurrentUICulture, "Downloading {0} item{1}", TileGenerator.DownloadCount, TileGenerator.DownloadCount != 1 ? 's' : ' ');
                this.label.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// -1 means no download batch is in progress; it is replaced by the first non-zero count.
        /// </summary>
        private int _maxDownload = -1;

        /// <summary>
        /// A null result, as sent when the search is cleared, leaves the map unchanged; a negative
        /// Index is also ignored.
        /// </summary>
        private void OnSearchControlNavigate(object sender, NavigateEventArgs e)
        {
            if (e.Result != null)
            {
                this.tileCanvas.Focus();
                if (e.Result.Index >= 0)
                {
                    // The lock stops the change callbacks from clearing the tooltip and centering
                    // on a half-updated pair; the map is centred once below, using the result's
                    // own size.
                    lockCoords = true;
                    this.SelectedLatitude = e.Result.Latitude;
                    this.SelectedLongitude = e.Result.Longitude;
                    lockCoords = false;
                    this.searchMarker.ToolTip = e.Result.DisplayName;
                    this.ZoomToSelectedPosition(e.Result.Size);
                }
            }
        }

        private void OnMapMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click selects a point: the pointer position from the canvas becomes
            // the selection (Y as latitude, X as longitude).
            if (e.ClickCount == 2)
            {
                lockCoords = true;
                this.SelectedLatitude = MapCanvas.GetRealY(this.tileCanvas);
                this.SelectedLongitude = MapCanvas.GetRealX(this.tileCanvas);
                lockCoords = false;
                this.searchMarker.ToolTip = null;
                // Moves the marker to the new point and centres there at the current zoom level
                // rather than fitting any area.
                MapCanvas.SetLatitude(this.searchMarker, SelectedLatitude);
                MapCanvas.SetLongitude(this.searchMarker, SelectedLongitude);
                this.tileCanvas.Center(this.SelectedLatitude, this.SelectedLongitude, this.tileCanvas.Zoom);
            }
        }

        /// <summary>
        /// Size.Empty means no area was given, so the current viewport size is used; a non-empty
        /// size, such as a search result's extent, is fitted around the selected point.
        /// </summary>
        private void ZoomToSelectedPosition(Size size)
        {
            if (TileGenerator.CacheFolder != null)
            {
                if (size.IsEmpty)
                    this.tileCanvas.Center(this.SelectedLatitude, this.SelectedLongitude, new Size(this.tileCanvas.Viewport.Width, this.tileCanvas.Viewport.Height));
                else
                    this.tileCanvas.Center(this.SelectedLatitude, this.SelectedLongitude, size);
            }
        }

        /// <summary>
        /// Hides the overlay and releases the snapshot image once the zoom animation ends.
        /// </summary>
        private void OnMapZoomStoryboardCompleted(object sender, EventArgs e)
        {
            this.zoomGrid.Visibility = Visibility.Hidden;
            this.zoomImage.Source = null;
        }

        private void MapPreviewExecuteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Zoom levels are kept in the range 0 to 18: zooming out is refused at 0 and zooming
            // in at 18.
            if (e.Command == NavigationCommands.DecreaseZoom)
            {
                if (this.tileCanvas.Zoom > 0)
                {
                    this.MapStartZoom("zoomOut", 1.0);
                }
            }
            else if (e.Command == NavigationCommands.IncreaseZoom)
            {
                if (this.tileCanvas.Zoom < 18)
                {
                    this.MapStartZoom("zoomIn", 0.5);
                }
            }
        }

        /// <summary>
        /// Shows a bitmap snapshot of the current map in zoomGrid, sized to the canvas times scale
        /// (full size for zoom out, half size for zoom in). The storyboard named by name is then
        /// run. FindResource throws if zoomGrid and its ancestors have no resource with that name.
        /// </summary>
        private void MapStartZoom(string name, double scale)
        {
            this.zoomImage.Source = this.tileCanvas.CreateImage();
            this.zoomRectangle.Height = this.tileCanvas.ActualHeight * scale;
            this.zoomRectangle.Width = this.tileCanvas.ActualWidth * scale;
            // A fresh transform makes each animation start from an unscaled overlay.
            this.zoomGrid.RenderTransform = new System.Windows.Media.ScaleTransform();
            this.zoomGrid.Visibility = Visibility.Visible;
            var storyboard = (System.Windows.Media.Animation.Storyboard)this.zoomGrid.FindResource(name);
            storyboard.Begin();
        }

        /// <summary>
        /// Clear the search text from the control.
        /// </summary>
        public void ClearSearchText()
        {
            // Guards against searchControl being null, for example before the control's content
            // has been built.
            if (this.searchControl != null) this.searchControl.ClearSearching();
        }
    }
}
