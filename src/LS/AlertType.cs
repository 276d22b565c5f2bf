namespace LS
{
    /// <summary>
    /// Normal and BuySuccess alerts hide themselves after 3 seconds; Error stays until hidden.
    /// </summary>
    public enum AlertType
    {
        Normal,
        BuySuccess,
        Error
    }
}
