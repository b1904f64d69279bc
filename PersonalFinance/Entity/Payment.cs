using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PersonalFinance.Entity
{
    /// <summary>
    /// One payment of a user. The id is chosen by the program and stored as given.
    /// </summary>
    public class Payment
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PaymentId { get; set; }
        public double Price { get; set; }
        public bool Paid { get; set; }
        public string Purpose { get; set; }
        public DateTime Date { get; set; }
        public PaymentCurrency Currency { get; set; }
        public PaymentGroup Group { get; set; }
        public User User { get; set; }
    }
}
