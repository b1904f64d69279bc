using System.ComponentModel.DataAnnotations.Schema;

namespace PersonalFinance.Entity
{
    /// <summary>
    /// A family member who signs in and owns payments.
    /// </summary>
    public class User
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UserId { get; set; }
        public string Name { get; set; }
    }
}
