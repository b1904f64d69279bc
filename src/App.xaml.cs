using System.Windows;

namespace PersonalFinanceWindow
{
    /// <summary>
    /// The program's start: it opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
