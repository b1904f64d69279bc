using PersonalFinanceWindow.ViewModel;
using System.Windows;

namespace PersonalFinanceWindow
{
    /// <summary>
    /// Each tab has its view model as DataContext. The tabs after Users stay disabled until a
    /// user logs in, since their view models read the logged user.
    /// </summary>
    public partial class MainWindow : Window
    {
        // Declare
        private UserViewModel users;
        private OverviewViewModel overview;
        private PaymentViewModel payments;
        private ScheduledViewModel scheduled;

        public MainWindow()
        {
            InitializeComponent();
            users = new UserViewModel();
            overview = new OverviewViewModel();
            payments = new PaymentViewModel();
            scheduled = new ScheduledViewModel();

            UsersTab.DataContext = users;
            OverviewTab.DataContext = overview;
            PaymentsTab.DataContext = payments;
            FamilyTab.DataContext = payments;
            ScheduledTab.DataContext = scheduled;
        }

        // Log in the selected user, fill the other tabs and enable them
        private void LogIn_Click(object sender, RoutedEventArgs e)
        {
            if (users.Selected == null)
                return;
            users.LogInAction();
            LoadAll();
            OverviewTab.IsEnabled = PaymentsTab.IsEnabled = FamilyTab.IsEnabled = ScheduledTab.IsEnabled = true;
        }

        // Store every edit, then reload the tabs so it shows everywhere
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            users.SaveContext();
            LoadAll();
        }

        private void LoadAll()
        {
            overview.LoadOverview();
            payments.LoadPayment();
            payments.LoadAllPayment();
            scheduled.LoadScheduled();
        }
    }
}
