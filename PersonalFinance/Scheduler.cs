using System;
using System.Linq;
using PersonalFinance.Entity;

namespace PersonalFinance
{
    /// <summary>
    /// Turns scheduled payments that have come due into payments. The work is done when it is
    /// built; an item that is not due is left as it is, so building it again creates nothing twice.
    /// </summary>
    public class Scheduler
    {
        public Scheduler(EntityContext ctx)
        {
            DateTime now = DateTime.Now;
            int lastId = ctx.Payments.Select(i => (int?)i.PaymentId).Max() ?? 0;

            foreach (ScheduledPayment item in new ScheduledItemService(ctx).GetAllScheduledItems())
            {
                // One payment for each step that has come, not after Until where it is set
                DateTime next = NextUse(item.LastUse, item.Frequency);
                while (next <= now && (item.Until == null || next <= item.Until))
                {
                    ctx.Payments.Add(new Payment
                    {
                        PaymentId = ++lastId,
                        Price = item.Price,
                        Paid = false,
                        Purpose = item.Purpose,
                        Date = next,
                        Currency = item.Currency,
                        Group = item.Group,
                        User = item.User
                    });
                    item.LastUse = next;
                    next = NextUse(next, item.Frequency);
                }
            }
            ctx.SaveChanges();
        }

        // Date one frequency step after the given one
        private static DateTime NextUse(DateTime from, Frequency frequency)
        {
            switch (frequency)
            {
                case Frequency.Week:
                    return from.AddDays(7);
                case Frequency.TwoWeeks:
                    return from.AddDays(14);
                case Frequency.Monthly:
                    return from.AddMonths(1);
                case Frequency.Quartal:
                case Frequency.Quarter:
                    return from.AddMonths(3);
                case Frequency.Year:
                    return from.AddYears(1);
                default:
                    // EveryDay and Day
                    return from.AddDays(1);
            }
        }
    }
}
