namespace PersonalFinance.Utils
{
    /// <summary>
    /// Converts amounts to CZK at fixed rates.
    /// </summary>
    public static class Exchange
    {
        public const double CzkPerEur = 25.0;
        public const double CzkPerUsd = 22.0;

        public static double fromEurToCzk(double eur)
        {
            return eur * CzkPerEur;
        }

        public static double fromUsdToCzk(double usd)
        {
            return usd * CzkPerUsd;
        }
    }
}
