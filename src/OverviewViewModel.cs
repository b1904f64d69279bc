using PersonalFinance;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PersonalFinanceWindow.ViewModel
{
    /// <summary>
    /// Summary figures for the overview screen. Outside the designer they stay at zero until
    /// LoadOverview runs.
    /// </summary>
    class OverviewViewModel : ViewModelBase
    {
        // Declare
        private PaymentService paymentsrv;
        private ScheduledItemService schsrv;
        private UserService usrsrv;

        private int myScheduledPaymentsCount;
        private double myPayments;
        private double familyPayments;
        private int myPaymentsCount;
        private int familyPaymentsCount;
        private int usersCount;

        // Properties
        public int MyScheduledPaymentsCount { get => myScheduledPaymentsCount; set => Set(ref myScheduledPaymentsCount, value); }

        public double MyPayments { get => myPayments; set => Set(ref myPayments, value); }

        public double FamilyPayments { get => familyPayments; set => Set(ref familyPayments, value); }

        public int MyPaymentsCount { get => myPaymentsCount; set => Set(ref myPaymentsCount, value); }

        public int FamilyPaymentsCount { get => familyPaymentsCount; set => Set(ref familyPaymentsCount, value); }

        public int UsersCount { get => usersCount; set => Set(ref usersCount, value); }

        // Default constructor
        public OverviewViewModel()
        {
            // All three services get the same ctx instance, so every figure is read through one
            // context.
            paymentsrv = new PaymentService(ctx);
            schsrv = new ScheduledItemService(ctx);
            usrsrv = new UserService(ctx);

            // Only at design mode sets values
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // Designer-only sample figures. At run time nothing here sets them, and only
                // LoadOverview fills them.
                MyPayments = 12500;
                FamilyPayments = 39750;
                MyPaymentsCount = 4;
                FamilyPaymentsCount = 9;
                UsersCount = 5;
                MyScheduledPaymentsCount = 3;
            }
        }

        // Method for get overview information about family and logged user
        public void LoadOverview()
        {
            // Using linq to filter payments
            // Get sum logged user payments in CZK, EUR and USD and convert USD and EUR to CZK
            double sumLoggedInCZK = paymentsrv.GetAllPayments().FindAll(i => i.User.UserId == UserViewModel.loggedUserId && i.Currency == PersonalFinance.Entity.PaymentCurrency.CZK).Sum(i => i.Price);
            // Each total calls GetAllPayments again and filters the returned list with FindAll, so
            // LoadOverview should run only after UserViewModel.loggedUserId holds the signed-in
            // user's id.
            double sumLoggedInUSD = paymentsrv.GetAllPayments().FindAll(i => i.User.UserId == UserViewModel.loggedUserId && i.Currency == PersonalFinance.Entity.PaymentCurrency.USD).Sum(i => i.Price);
            double sumLoggedInEUR = paymentsrv.GetAllPayments().FindAll(i => i.User.UserId == UserViewModel.loggedUserId && i.Currency == PersonalFinance.Entity.PaymentCurrency.EUR).Sum(i => i.Price);
            MyPayments = sumLoggedInCZK + PersonalFinance.Utils.Exchange.fromEurToCzk(sumLoggedInEUR) + PersonalFinance.Utils.Exchange.fromUsdToCzk(sumLoggedInUSD);

            // Using linq to filter payments
            // Get sum family payments in CZK, EUR and USD and convert USD and EUR to CZK
            double familySumInCZK = paymentsrv.GetAllPayments().FindAll(i => i.Group != PersonalFinance.Entity.PaymentGroup.Private && i.Currency == PersonalFinance.Entity.PaymentCurrency.CZK).Sum(i => i.Price);
            double familySumInUSD = paymentsrv.GetAllPayments().FindAll(i => i.Group != PersonalFinance.Entity.PaymentGroup.Private && i.Currency == PersonalFinance.Entity.PaymentCurrency.USD).Sum(i => i.Price);
            double familySumInEUR = paymentsrv.GetAllPayments().FindAll(i => i.Group != PersonalFinance.Entity.PaymentGroup.Private && i.Currency == PersonalFinance.Entity.PaymentCurrency.EUR).Sum(i => i.Price);
            FamilyPayments = familySumInCZK + PersonalFinance.Utils.Exchange.fromEurToCzk(familySumInEUR) + PersonalFinance.Utils.Exchange.fromUsdToCzk(familySumInUSD);


            // Using linq to filter payments get count of all logged users payments
            MyPaymentsCount = paymentsrv.GetAllPayments().FindAll(i => i.User.UserId == UserViewModel.loggedUserId).Count;

            // Using linq to filter payments get count of all family users payments
            FamilyPaymentsCount = paymentsrv.GetAllPayments().FindAll(i => i.Group != PersonalFinance.Entity.PaymentGroup.Private).Count;

            // Using linq to filter payments get count of all scheduled payments of logged user 
            MyScheduledPaymentsCount = schsrv.GetAllScheduledItems().FindAll(i => i.User.UserId == UserViewModel.loggedUserId).Count;

            // Get count of all users
            UsersCount = usrsrv.GetAllUsers().Count;
        }
    }
}
