namespace RecycleFamily
{
    /// <summary>
    /// The four kinds of litter, the bin that takes each, and the phone booth.
    /// </summary>
    public enum Material
    {
        None,
        Glass,
        Metal,
        Paper,
        Plastic,
        DepositGlass,
        DepositMetal,
        DepositPaper,
        DepositPlastic,
        PhoneBooth
    }
}
