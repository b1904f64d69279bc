namespace PersonalFinance.Entity
{
    // Private payments are left out of the family's shared payments
    public enum PaymentGroup
    {
        Personal,
        Premises,
        Private
    }
}
