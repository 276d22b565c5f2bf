namespace LS
{
    /// <summary>
    /// Receives the damage Mayor deals.
    /// </summary>
    public interface IMayorActions
    {
        void OnDamage(double damage);
    }
}
