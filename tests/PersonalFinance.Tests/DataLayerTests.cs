/*
 * Runs the data library against the SQLite file. Each test writes through the services on one
 * shared context, then reads back through a fresh EntityContext, so values come from the file and
 * not from tracked objects. The constructor runs before every test: it recreates the database and
 * stores Anna (id 1) and Petr (id 2), whom later entities point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PersonalFinance;
using PersonalFinance.Entity;
using PersonalFinance.Utils;
using Xunit;

// Every test uses the one database file, so they run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PersonalFinance.Tests
{
    /// <summary>
    /// Goes through the library as the view models call it, each test on an empty database.
    /// </summary>
    public class DataLayerTests
    {
        private EntityContext ctx;
        private User anna;
        private User petr;

        public DataLayerTests()
        {
            // Building a context creates the file if it is missing, so this throwaway context can
            // delete it, and the next one creates an empty schema.
            new EntityContext().Database.EnsureDeleted();
            ctx = new EntityContext();
            anna = new User { UserId = 1, Name = "Anna" };
            petr = new User { UserId = 2, Name = "Petr" };
            // Anna and Petr are stored through ctx, so they stay tracked there. Adding a payment
            // on ctx that points to them then leaves their rows alone instead of inserting the
            // same keys again.
            UserService usrsrv = new UserService(ctx);
            usrsrv.AddUser(anna);
            usrsrv.AddUser(petr);
        }

        [Fact]
        public void PaymentsAreStoredWithTheirUsersAndDeleted()
        {
            PaymentService paymentsrv = new PaymentService(ctx);
            paymentsrv.AddPayment(new Payment { PaymentId = 1, Price = 1200, Purpose = "Rent", Date = DateTime.Now, Currency = PaymentCurrency.CZK, Group = PaymentGroup.Premises, User = anna });
            paymentsrv.AddPayment(new Payment { PaymentId = 2, Price = 15, Purpose = "Book", Date = DateTime.Now, Currency = PaymentCurrency.EUR, Group = PaymentGroup.Private, User = petr });

            // Include fills User, so the user's name is read from the Users row.
            List<Payment> stored = new PaymentService(new EntityContext()).GetAllPayments();
            Payment book = stored.Find(i => i.User.UserId == petr.UserId);
            Assert.Equal(2, stored.Count);
            Assert.Equal("Petr", book.User.Name);
            Assert.Equal(PaymentGroup.Private, book.Group);
            Assert.Equal(PaymentCurrency.EUR, book.Currency);
            // Only Anna's Rent is outside the Private group.
            Assert.Equal("Anna", stored.Single(i => i.Group != PaymentGroup.Private).User.Name);

            // The instance comes from ctx itself, so Remove deletes the tracked row with id 2.
            paymentsrv.DeletePayment(paymentsrv.GetAllPayments().Find(i => i.PaymentId == 2));
            Assert.Equal(new[] { 1 }, new PaymentService(new EntityContext()).GetAllPayments().Select(i => i.PaymentId));
        }

        [Fact]
        public void ScheduledPaymentsAreStoredWithTheirUsersAndDeleted()
        {
            ScheduledItemService schsrv = new ScheduledItemService(ctx);
            // Until is left unset to check that it is stored as null.
            schsrv.AddScheduledItem(new ScheduledPayment { ScheduledItemId = 1, Price = 349, Purpose = "Phone", Frequency = Frequency.Monthly, LastUse = DateTime.Now, User = anna });
            schsrv.AddScheduledItem(new ScheduledPayment { ScheduledItemId = 2, Price = 10, Purpose = "Music", Frequency = Frequency.Week, LastUse = DateTime.Now, Until = DateTime.Now.AddDays(30), Note = "trial", User = petr });

            List<ScheduledPayment> stored = new ScheduledItemService(new EntityContext()).GetAllScheduledItems();
            ScheduledPayment music = stored.Find(i => i.User.UserId == petr.UserId);
            Assert.Equal(2, stored.Count);
            Assert.Equal(Frequency.Week, music.Frequency);
            Assert.Equal("trial", music.Note);
            Assert.NotNull(music.Until);
            Assert.Null(stored.Find(i => i.User.UserId == anna.UserId).Until);

            // Deleting id 1 must leave only Petr's item, id 2.
            schsrv.DeleteScheduledItem(schsrv.GetAllScheduledItems().Find(i => i.ScheduledItemId == 1));
            Assert.Equal(new[] { 2 }, new ScheduledItemService(new EntityContext()).GetAllScheduledItems().Select(i => i.ScheduledItemId));
        }

        [Fact]
        public void UsersAreAddedAndCounted()
        {
            // The constructor added two users, so this makes three.
            new UserService(ctx).AddUser(new User { UserId = 3, Name = "NEW USER" });

            List<User> users = new UserService(new EntityContext()).GetAllUsers();
            Assert.Equal(3, users.Count);
            Assert.Equal("NEW USER", users.Single(i => i.UserId == 3).Name);
        }

        [Fact]
        public void SchedulerCreatesEachDuePaymentOnce()
        {
            // Three monthly steps from here have already passed, and the fourth lies about a month
            // ahead.
            DateTime lastUse = DateTime.Now.AddMonths(-3).AddDays(-4);
            // The highest existing id is 5, so created payments must be numbered 6, 7 and 8. Its
            // other Purpose keeps it out of the filter below.
            new PaymentService(ctx).AddPayment(new Payment { PaymentId = 5, Purpose = "Older", Date = lastUse, User = anna });
            new ScheduledItemService(ctx).AddScheduledItem(new ScheduledPayment { ScheduledItemId = 1, Price = 1700, Purpose = "Power", Currency = PaymentCurrency.EUR, Group = PaymentGroup.Premises, Frequency = Frequency.Monthly, LastUse = lastUse, User = petr });

            new Scheduler(ctx);
            // The second run reads the saved LastUse, finds the next step not yet due and adds
            // nothing, so there are still three payments.
            new Scheduler(new EntityContext());

            EntityContext read = new EntityContext();
            List<Payment> created = new PaymentService(read).GetAllPayments().FindAll(i => i.Purpose == "Power").OrderBy(i => i.Date).ToList();
            Assert.Equal(new[] { lastUse.AddMonths(1), lastUse.AddMonths(2), lastUse.AddMonths(3) }, created.Select(i => i.Date));
            Assert.Equal(new[] { 6, 7, 8 }, created.Select(i => i.PaymentId));
            Assert.All(created, i =>
            {
                Assert.Equal(1700, i.Price);
                Assert.Equal(PaymentCurrency.EUR, i.Currency);
                Assert.Equal(PaymentGroup.Premises, i.Group);
                Assert.Equal("Petr", i.User.Name);
                Assert.False(i.Paid);
            });
            // LastUse moves to the date of the last payment created, which is what stops the
            // second run.
            Assert.Equal(lastUse.AddMonths(3), new ScheduledItemService(read).GetAllScheduledItems().Single().LastUse);
        }

        [Fact]
        public void SchedulerSkipsItemsNotDueAndStopsAtUntil()
        {
            DateTime lastUse = DateTime.Now.AddDays(-10);
            ScheduledItemService schsrv = new ScheduledItemService(ctx);
            // The next weekly step is four days ahead, so this item creates nothing.
            schsrv.AddScheduledItem(new ScheduledPayment { ScheduledItemId = 1, Purpose = "Weekly", Frequency = Frequency.Week, LastUse = DateTime.Now.AddDays(-3), User = anna });
            // Daily steps 1, 2 and 3 days after lastUse fall within Until, and the fourth is past
            // it. That gives three payments, the last one on Until itself.
            schsrv.AddScheduledItem(new ScheduledPayment { ScheduledItemId = 2, Purpose = "Daily", Frequency = Frequency.EveryDay, LastUse = lastUse, Until = lastUse.AddDays(3), User = anna });

            new Scheduler(ctx);

            List<Payment> created = new PaymentService(new EntityContext()).GetAllPayments();
            Assert.Equal(3, created.Count);
            Assert.All(created, i => Assert.Equal("Daily", i.Purpose));
            Assert.Equal(lastUse.AddDays(3), created.Max(i => i.Date));
        }

        [Fact]
        public void ExchangeConvertsEurosAndDollarsAtTheirOwnRates()
        {
            // 2 EUR at 25 is 50, and 2 USD at 22 is 44.
            Assert.Equal(50.0, Exchange.fromEurToCzk(2));
            Assert.Equal(44.0, Exchange.fromUsdToCzk(2));
        }

        [Fact]
        public void EditOfLoadedPaymentIsKeptAfterSave()
        {
            PaymentService paymentsrv = new PaymentService(ctx);
            paymentsrv.AddPayment(new Payment { PaymentId = 1, Purpose = "NEW PAYMENT", Date = DateTime.Now, User = anna });

            // The only payment, loaded and tracked by ctx.
            Payment edited = paymentsrv.GetAllPayments().Single();
            edited.Purpose = "Groceries";
            edited.Price = 830;
            edited.Paid = true;
            // The change tracker of ctx finds the edits on the loaded instance, so no service
            // method is needed to store them.
            ctx.SaveChanges();

            Payment stored = new PaymentService(new EntityContext()).GetAllPayments().Single();
            Assert.Equal("Groceries", stored.Purpose);
            Assert.Equal(830, stored.Price);
            Assert.True(stored.Paid);
        }
    }
}
