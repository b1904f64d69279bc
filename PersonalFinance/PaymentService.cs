using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PersonalFinance.Entity;

namespace PersonalFinance
{
    /// <summary>
    /// Reads and stores payments through the shared context; every change is saved at once.
    /// </summary>
    public class PaymentService
    {
        private EntityContext ctx;

        public PaymentService(EntityContext ctx)
        {
            this.ctx = ctx;
        }

        // Every payment of every user, with its user loaded
        public List<Payment> GetAllPayments()
        {
            return ctx.Payments.Include(i => i.User).ToList();
        }

        public void AddPayment(Payment payment)
        {
            ctx.Payments.Add(payment);
            ctx.SaveChanges();
        }

        public void DeletePayment(Payment payment)
        {
            ctx.Payments.Remove(payment);
            ctx.SaveChanges();
        }
    }
}
