namespace LS
{
    /// <summary>
    /// Receives the damage Lattu deals.
    /// </summary>
    public interface ILattuActions
    {
        void OnDamage(double damage);
    }
}
