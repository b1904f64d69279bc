namespace PersonalFinance.Entity
{
    // How often a scheduled payment recurs; Scheduler gives each its step
    public enum Frequency
    {
        EveryDay,
        TwoWeeks,
        Monthly,
        Day,
        Week,
        Quartal,
        Quarter,
        Year
    }
}
