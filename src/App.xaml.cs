/*
 * Sets up application-wide startup: the static constructor initializes the MVVM Light dispatcher
 * helper once, and startup hooks a handler that shows a message box for any unhandled exception on
 * the UI dispatcher and logs it through the tracer.
 */
namespace MetaVideoEditorEvolved
{
    using System;
    using System.Windows;
    using GalaSoft.MvvmLight.Threading;
    using Helper;
    using mveEngine;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        static App()
        {
            // The static constructor runs before the first App instance exists, so
            // DispatcherHelper is ready before OnStartup runs.
            DispatcherHelper.Initialize();
        }

        private static void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show("Erreur imprévue, désolé");                                    
            Tracer.TracerInstance.TraceError("Error in mvve", e.Exception);           
        }
    }
}
