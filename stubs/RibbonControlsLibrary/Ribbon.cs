// Stand-in for the old ribbon library that MainWindow.xaml names, which no registry serves.
// Each control is the framework's own System.Windows.Controls.Ribbon control under the old name.
namespace Microsoft.Windows.Controls.Ribbon
{
    public class RibbonWindow : System.Windows.Controls.Ribbon.RibbonWindow { }

    public class Ribbon : System.Windows.Controls.Ribbon.Ribbon { }

    public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab { }

    public class RibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup { }

    public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton { }
}
