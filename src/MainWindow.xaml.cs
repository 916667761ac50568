/*
 * Hosts the ribbon main window. Only when the window has loaded does it create its view model,
 * bind it as DataContext, run its loaded command and register itself as the application's main
 * window. Selecting a tree node pushes the item into the view model and rebuilds the media tab set
 * to suit the item's type. The vm field stays null until Loaded fires, so the selection handler
 * relies on loading having happened first.
 */
namespace MetaVideoEditorEvolved
{
    using System;
    using System.Collections.Generic;
    using System.Windows;    
    using System.Windows.Controls;
    using UI.Entity;
    using ViewModel;
    using Messages;
    using GalaSoft.MvvmLight.Messaging;
    using mveEngine;
    using Engine.Entity;
    using Microsoft.Windows.Controls.Ribbon;
    using System.Windows.Media.Animation;
    using System.Windows.Markup;
    using Helper;
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Microsoft.Windows.Controls.Ribbon.RibbonWindow
    {
        MainWindowVM vm = null;
        public MainWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            vm = new MainWindowVM();
            DataContext = vm;
            vm.LoadedCommand.Execute(null);
            // Registering here is what lets WaitingWindow's constructor pick up this window as its
            // owner.
            Application.Current.MainWindow = this;
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            // The as cast yields null when the selected node is not a MediaItemBaseEntity; then
            // none of the type checks below match and all seven tabs stay.
            vm.SelectedUiMediaItem = TreeViewMediaItems.SelectedItem as MediaItemBaseEntity;

            #region showing/hiding tab
            // Every tab is re-added first so each selection starts from the full set and the
            // checks below only remove. Example: a SeasonMediaItem loses five tabs and keeps
            // overview and poster, a SerieMediaItem keeps five, a MovieMediaItem keeps six.
            MediaTabControl.Items.Clear();
            MediaTabControl.Items.Add(TitleOvTab);
            MediaTabControl.Items.Add(TitleActTab);
            MediaTabControl.Items.Add(TitleCreTab);
            MediaTabControl.Items.Add(TitlePoTab);
            MediaTabControl.Items.Add(TitleBdTab);
            MediaTabControl.Items.Add(TitleBaTab);
            MediaTabControl.Items.Add(TitleTraTab);
            if (vm.SelectedUiMediaItem is MovieMediaItem)
                MediaTabControl.Items.Remove(TitleBaTab);

            // Episodes and folders are left with only the overview tab.
            if (vm.SelectedUiMediaItem is EpisodeMediaItem || vm.SelectedUiMediaItem is FolderMediaItem)
            {
                MediaTabControl.Items.Remove(TitlePoTab);
                MediaTabControl.Items.Remove(TitleCreTab);
                MediaTabControl.Items.Remove(TitleBdTab);
                MediaTabControl.Items.Remove(TitleBaTab);
                MediaTabControl.Items.Remove(TitleTraTab);
                MediaTabControl.Items.Remove(TitleActTab);
            }
            if (vm.SelectedUiMediaItem is SeasonMediaItem)
            {
                MediaTabControl.Items.Remove(TitleCreTab);
                MediaTabControl.Items.Remove(TitleBdTab);
                MediaTabControl.Items.Remove(TitleBaTab);
                MediaTabControl.Items.Remove(TitleTraTab);
                MediaTabControl.Items.Remove(TitleActTab);
            }
            if (vm.SelectedUiMediaItem is SerieMediaItem)
            {
                MediaTabControl.Items.Remove(TitleCreTab);
                MediaTabControl.Items.Remove(TitleTraTab);
            }
            #endregion
        }

       //After changing datablock
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            ((VideoMediaElement)vm.SelectedUiMediaItem).HasChanged = true;
        }
    }
}
