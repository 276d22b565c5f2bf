namespace LS
{
    /// <summary>
    /// Receives the damage Montu deals.
    /// </summary>
    public interface IMontuActions
    {
        void OnDamage(double damage);
    }
}
