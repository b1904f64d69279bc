/*
 * Keeps two bindable payment lists with a current selection for each: Payments holds the logged
 * user's payments and AllPayments holds every payment whose group is not Private. Both lists start
 * out empty outside the designer, so LoadPayment and LoadAllPayment must be called to fill them
 * from PaymentService. The AddPayment and DeletePayment commands change the Payments list and the
 * service with the same Payment object, so the view and the stored data stay in step.
 */
using PersonalFinance;
using PersonalFinance.Entity;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PersonalFinanceWindow.ViewModel
{
    class PaymentViewModel : ViewModelBase
    {
        // Declare
        PaymentService paymentsrv;

        /// <summary>
        /// Holds only the logged user's payments; LoadPayment replaces the whole instance instead
        /// of editing it.
        /// </summary>
        private BindingList<Payment> payments;
        private Payment selected;
        /// <summary>
        /// Holds payments of every user, not only the logged one, as long as their group is not
        /// Private.
        /// </summary>
        private BindingList<Payment> allPayments;
        private Payment allSelected;
        private PaymentGroup selectedGroup;
        private PaymentCurrency selectedCurrency;

        // Properties

        public BindingList<Payment> Payments
        {
            get { return payments; }
            set { Set(ref payments, value); }
        }

        public Payment Selected
        {
            get { return selected; }

            set
            {
                Set(ref selected, value);
            }
        }

        public BindingList<Payment> AllPayments
        {
            get { return allPayments; }
            set { Set(ref allPayments, value); }
        }

        public Payment AllSelected
        {
            get { return allSelected; }
            set
            {
                Set(ref allSelected, value);
            }
        }

        /// <summary>
        /// Plain auto-properties filled once by GetEnums; setting them later does not go through
        /// Set.
        /// </summary>
        public BindingList<PaymentGroup> Groups { get; set; }

        public PaymentGroup SelectedGroup
        {
            get { return selectedGroup; }
            set
            {
                this.Set(ref selectedGroup, value);
            }
        }

        public BindingList<PaymentCurrency> Currencies { get; set; }

        public PaymentCurrency SelectedCurrency
        {
            get { return selectedCurrency; }
            set
            {
                this.Set(ref selectedCurrency, value);
            }
        }

        // Commands
        public RelayCommand AddPayment { get; set; }
        public RelayCommand DeletePayment { get; set; }


        // Default constructor
        public PaymentViewModel()
        {
            AddPayment = new RelayCommand(AddPaymentAction);
            DeletePayment = new RelayCommand(DeletePaymentAction);
            paymentsrv = new PaymentService(ctx);

            // Runs before the design-mode branch, so the group and currency lists are filled in
            // both the designer and at run time.
            GetEnums();

            // Only at design mode sets values
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // Sample row shown only in the designer; no service call is made for it.
                Payments = new BindingList<Payment>(
                    new System.Collections.Generic.List<Payment>{
                        new Payment
                        {
                            PaymentId = 1,
                            Currency = PaymentCurrency.CZK,
                            Date = System.DateTime.Now,
                            Price = 1700000,
                            Purpose = "Elektřina",
                            Group = PaymentGroup.Personal,
                            Paid = true
                        }
                    });
            }
            else
            {
                // Outside the designer the list starts empty until LoadPayment is called.
                Payments = new BindingList<Payment>();
            }
            // Guards the index so that an empty list leaves Selected null.
            if (Payments.Count > 0)
            {
                Selected = Payments[0];
            }

        }

        // Method for get all payments of logged user
        public void LoadPayment()
        {
            // Using linq to get all payments of logged user
            System.Collections.Generic.List<Payment> payment = paymentsrv.GetAllPayments().FindAll(i => i.User.UserId == UserViewModel.loggedUserId);
            // A new list instance is assigned; when the filter finds nothing, Selected keeps its
            // previous value.
            Payments = new BindingList<Payment>(payment);
            if (Payments.Count > 0)
            {
                Selected = Payments[0];
            }
        }

        // Method for get all payments shared with family
        public void LoadAllPayment()
        {
            // Using linq to get all payments NOT IN PRIVATE GROUP
            System.Collections.Generic.List<Payment> payment = paymentsrv.GetAllPayments().FindAll(i => i.Group != PaymentGroup.Private);
            // Same pattern as LoadPayment: when no shared payments exist, AllSelected is left
            // unchanged.
            AllPayments = new BindingList<Payment>(payment);
            if (AllPayments.Count > 0)
            {
                AllSelected = AllPayments[0];
            }
        }

        // Method for get enums from entity
        void GetEnums()
        {
            // Get all groups of payment
            Groups = new BindingList<PaymentGroup>();
            Groups.Add(PaymentGroup.Personal);
            Groups.Add(PaymentGroup.Premises);
            Groups.Add(PaymentGroup.Private);

            // Get all currencies
            Currencies = new BindingList<PaymentCurrency>();
            Currencies.Add(PaymentCurrency.CZK);
            Currencies.Add(PaymentCurrency.EUR);
            Currencies.Add(PaymentCurrency.USD);
        }

        // Create new payment with default values
        public void AddPaymentAction()
        {
            // The new id is one more than the highest id across all payments in the service, not
            // just this user's. For example, ids 3 and 7 give 8; DefaultIfEmpty yields 0 when
            // there are none, so the first id is 1.
            Payment p = new Payment
            {
                PaymentId = paymentsrv.GetAllPayments().Select(i => i.PaymentId).DefaultIfEmpty().Max() + 1,
                Price = 0,
                Paid = false,
                Purpose = "NEW PAYMENT",
                Date = System.DateTime.Now,
                Currency = PaymentCurrency.CZK,
                Group = PaymentGroup.Personal,
                User = UserViewModel.loggedUser
            };
            // Added to the bound list first, then stored, then selected so the view moves to the
            // new row.
            Payments.Add(p);
            paymentsrv.AddPayment(p);
            Selected = p;
        }

        // If you can add new payment
        private bool AddUseCanExecute()
        {
            return true;
        }

        // Method for delete payment
        public void DeletePaymentAction()
        {
            // Works on whatever row is selected at the moment; the same object is removed from the
            // list and then from the service.
            Payment p = Selected;
            Payments.Remove(p);
            paymentsrv.DeletePayment(p);
        }

    }
}
