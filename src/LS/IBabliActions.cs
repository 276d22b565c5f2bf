namespace LS
{
    /// <summary>
    /// Receives the damage Babli deals.
    /// </summary>
    public interface IBabliActions
    {
        void OnDamage(double damage);
    }
}
