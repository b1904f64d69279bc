/*
 * Manages the logged user's scheduled payments as a bindable list with one selected item, plus
 * fixed lists of frequencies, groups and currencies for the view to choose from. The constructor
 * sets up the commands and option lists, then fills the list with three samples in the designer or
 * leaves it empty at run time. LoadScheduled then loads the user's items from
 * ScheduledItemService. AddScheduledAction and DeleteScheduledAction change the bound list and the
 * service with the same object.
 */
using PersonalFinance;
using PersonalFinance.Entity;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PersonalFinanceWindow.ViewModel
{
    class ScheduledViewModel : ViewModelBase
    {
        // Declare
        ScheduledItemService schsrv;

        /// <summary>
        /// Holds only the logged user's scheduled payments; LoadScheduled replaces the whole
        /// instance.
        /// </summary>
        private BindingList<ScheduledPayment> scheduledItems;
        private ScheduledPayment selected;

        // Item list of scheduled payment objects
        // Item selected
        public BindingList<ScheduledPayment> ScheduledItems
        {
            get { return scheduledItems; }
            set { Set(ref scheduledItems, value); }
        }

        public ScheduledPayment Selected
        {
            get { return selected; }

            set
            {
                Set(ref selected, value);
            }
        }

        // Frequency list of enum in entity
        // Group list of enum in entity
        // Currency list of enum in entity
        public BindingList<Frequency> Frequencies { get; set; }
        /// <summary>
        /// Like Frequencies, these are filled once by GetEnums and are not raised through Set.
        /// </summary>
        public BindingList<PaymentGroup> Groups { get; set; }
        public BindingList<PaymentCurrency> Currencies { get; set; }

        // Commands
        public RelayCommand AddScheduled { get; set; }
        public RelayCommand DeleteScheduled { get; set; }


        // Default constructor
        public ScheduledViewModel()
        {
            // The commands are created before the lists exist, but they only run later from the
            // view, when ScheduledItems is already set.
            AddScheduled = new RelayCommand(AddScheduledAction);
            DeleteScheduled = new RelayCommand(DeleteScheduledAction);
            schsrv = new ScheduledItemService(ctx);

            // Get enum values
            GetEnums();

            // Only at design mode sets values
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // Three sample rows for the designer; only the first has Until and Note set.
                ScheduledItems = new BindingList<ScheduledPayment>(
                    new System.Collections.Generic.List<ScheduledPayment>{
                        new ScheduledPayment
                        {
                            ScheduledItemId = 1,
                            Frequency = Frequency.Monthly,
                            LastUse = System.DateTime.Now,
                            Currency = PaymentCurrency.CZK,
                            Price = 1700,
                            Purpose = "Elektřina",
                            Group = PaymentGroup.Personal,
                            Until = System.DateTime.Now.AddDays(10),
                            Note = "Poznámka"
                        },
                        new ScheduledPayment
                        {
                            ScheduledItemId = 2,
                            Frequency = Frequency.Monthly,
                            LastUse = System.DateTime.Now.AddDays(10),
                            Currency = PaymentCurrency.CZK,
                            Price = 349,
                            Purpose = "Telefon",
                            Group = PaymentGroup.Premises
                        },
                        new ScheduledPayment
                        {
                            ScheduledItemId = 3,
                            Frequency = Frequency.Quartal,
                            LastUse = System.DateTime.Now,
                            Currency = PaymentCurrency.CZK,
                            Price = 599,
                            Purpose = "Telefon",
                            Group = PaymentGroup.Premises
                        }
                    });
            }
            else
            {
                // At run time the list stays empty until LoadScheduled is called.
                ScheduledItems = new BindingList<ScheduledPayment>();
            }
            // Avoids indexing an empty list; Selected stays null when there are no items.
            if (ScheduledItems.Count > 0)
            {
                Selected = ScheduledItems[0];
            }

        }

        // Method for get all scheduled payments of logged user
        public void LoadScheduled()
        {
            // Keeps only items whose User matches loggedUserId.
            System.Collections.Generic.List<ScheduledPayment> scheduled = schsrv.GetAllScheduledItems().FindAll(i => i.User.UserId == UserViewModel.loggedUserId);
            // A fresh list is assigned; if it is empty, Selected keeps its previous value.
            ScheduledItems = new BindingList<ScheduledPayment>(scheduled);
            if (ScheduledItems.Count > 0)
            {
                Selected = ScheduledItems[0];
            }
        }

        // Enum of time frequency
        // Enum of payment group
        // Enum of payment currency
        void GetEnums()
        {
            // The view shows the eight frequencies in exactly the order written here.
            Frequencies = new BindingList<Frequency>(new System.Collections.Generic.List<Frequency> { Frequency.EveryDay, Frequency.TwoWeeks, Frequency.Monthly, Frequency.Day, Frequency.Week, Frequency.Quartal, Frequency.Quarter, Frequency.Year });
            Groups = new BindingList<PaymentGroup>(
                new System.Collections.Generic.List<PaymentGroup>
                {
                    PaymentGroup.Personal,
                    PaymentGroup.Premises,
                    PaymentGroup.Private
                });
            Currencies = new BindingList<PaymentCurrency>(
                new System.Collections.Generic.List<PaymentCurrency>
                {
                    PaymentCurrency.CZK,
                    PaymentCurrency.EUR,
                    PaymentCurrency.USD
                });
        }

        // Create new scheduled payment with default values
        public void AddScheduledAction()
        {
            // The new id is one more than the highest scheduled id in the service. For example,
            // ids 1, 2 and 5 give 6, and an empty store gives 0 + 1 = 1. The item defaults to a
            // daily frequency, runs until 365 days from now and belongs to the logged user.
            ScheduledPayment sch = new ScheduledPayment
            {
                ScheduledItemId = schsrv.GetAllScheduledItems().Select(i => i.ScheduledItemId).DefaultIfEmpty().Max() + 1,
                Price = 0,
                Purpose = "NEW SCHEDULED PAYMENT",
                Until = System.DateTime.Now.AddDays(365),
                Currency = PaymentCurrency.CZK,
                Group = PaymentGroup.Personal,
                Frequency = Frequency.Day,
                LastUse = System.DateTime.Now,
                User = UserViewModel.loggedUser
            };
            // Added to the view first, then to the service, then selected so the new row becomes
            // the current one.
            ScheduledItems.Add(sch);
            schsrv.AddScheduledItem(sch);
            Selected = sch;
        }

        // Method for delete scheduled payment
        public void DeleteScheduledAction()
        {
            // Deletes the currently selected item from both the bound list and the service.
            ScheduledPayment sch = Selected;
            ScheduledItems.Remove(sch);
            schsrv.DeleteScheduledItem(sch);
        }
    }
}
