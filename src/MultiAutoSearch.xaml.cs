/*
 * Hosts the multi search window, owned by the main window, and reacts to two messenger broadcasts.
 * A close request aimed at this window type closes it. A changed search item is scrolled into view
 * and given focus in the list.
 */
using System.Windows;
using System.Windows.Controls;
using MetaVideoEditorEvolved.UI;
using MetaVideoEditorEvolved.Entity;
using GalaSoft.MvvmLight.Messaging;
using MetaVideoEditorEvolved.Messages;
using mveEngine.Processes;


namespace MetaVideoEditorEvolved
{
    /// <summary>
    /// Interaction logic for MultiAutoSearch.xaml
    /// </summary>
    public partial class MultiAutoSearch : Window
    {
        public MultiAutoSearch()
        {
            this.InitializeComponent();

            Messenger.Default.Register<CloseMessage>(this, (message) =>
                {
                    if (message.WindowToClose == WindowType.MultiAutoSearch)
                    {
                        base.Close();
                    }
                });

            Messenger.Default.Register<MediaItemChanged>(this, message =>
            {
                // This yields null when the item is not in the list or its container has not been
                // generated yet, and then nothing happens.
                var container = listBox.ItemContainerGenerator.ContainerFromItem(message.SearchItem) as ListBoxItem;

                if (container != null)
                {
                    listBox.ScrollIntoView(container);
                    container.Focus();
                }
            });

            Owner = Application.Current.MainWindow;
        }
    }
}
