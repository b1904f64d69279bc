using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PersonalFinance.Entity;

namespace PersonalFinance
{
    /// <summary>
    /// Reads and stores scheduled payments through the shared context; every change is saved at once.
    /// </summary>
    public class ScheduledItemService
    {
        private EntityContext ctx;

        public ScheduledItemService(EntityContext ctx)
        {
            this.ctx = ctx;
        }

        // Every scheduled payment of every user, with its user loaded
        public List<ScheduledPayment> GetAllScheduledItems()
        {
            return ctx.ScheduledPayments.Include(i => i.User).ToList();
        }

        public void AddScheduledItem(ScheduledPayment item)
        {
            ctx.ScheduledPayments.Add(item);
            ctx.SaveChanges();
        }

        public void DeleteScheduledItem(ScheduledPayment item)
        {
            ctx.ScheduledPayments.Remove(item);
            ctx.SaveChanges();
        }
    }
}
