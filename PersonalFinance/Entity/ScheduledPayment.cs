using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PersonalFinance.Entity
{
    /// <summary>
    /// A recurring payment. Scheduler turns each Frequency step after LastUse into a Payment.
    /// </summary>
    public class ScheduledPayment
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ScheduledItemId { get; set; }
        public double Price { get; set; }
        public string Purpose { get; set; }
        // No end when not set
        public DateTime? Until { get; set; }
        public PaymentCurrency Currency { get; set; }
        public PaymentGroup Group { get; set; }
        public Frequency Frequency { get; set; }
        public DateTime LastUse { get; set; }
        public string Note { get; set; }
        public User User { get; set; }
    }
}
