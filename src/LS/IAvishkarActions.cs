namespace LS
{
    /// <summary>
    /// Receives the damage Avishkar deals.
    /// </summary>
    public interface IAvishkarActions
    {
        void OnDamage(double damage);
    }
}
