/*
 * Runs the search window. Pressing Enter in the search box asks the SearchVM data context to
 * search, and double-clicking a selected result applies it through UpdateItemSelected and closes
 * the window. A messenger close request for the Search window type also closes it, and links in
 * the window open outside the application.
 */
using System;
using MetaVideoEditorEvolved.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using MetaVideoEditorEvolved.Messages;
using GalaSoft.MvvmLight.Messaging;
namespace MetaVideoEditorEvolved
{
    /// <summary>
    /// Interaction logic for Search.xaml
    /// </summary>
    public partial class Search : Window
    {
        public Search()
        {
            this.InitializeComponent();
            Owner = Application.Current.MainWindow;
            Messenger.Default.Register<CloseMessage>(this, (message) =>
                {
                    if (message.WindowToClose == WindowType.Search)
                    {
                        this.Close();
                    }
                });
        }

        private void NavigateHyperlink_Click(object sender, RequestNavigateEventArgs e)
        {
            // Hands the link's absolute address to the shell. Marking the event handled stops the
            // navigation from being routed any further.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click that leaves no selection applies nothing and keeps the window open.
            if (ListBoxMediaItem.SelectedItem != null)
            {
                (this.DataContext as ViewModel.SearchVM).UpdateItemSelected();
                this.Close();
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return starts a search; other keys just edit the text.
            if (e.Key == Key.Return)
            {
                (this.DataContext as ViewModel.SearchVM).SearchMedia();
            }
        }
        /// <summary>
        /// Handles the Loaded event of the SearchWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void SearchWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SearchBox.Focus();
            // Selecting all lets a new search term replace the existing text as soon as typing
            // begins.
            SearchBox.SelectAll();
        }
    }
}
