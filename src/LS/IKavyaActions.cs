namespace LS
{
    /// <summary>
    /// Receives the damage Kavya deals.
    /// </summary>
    public interface IKavyaActions
    {
        void OnDamage(double damage);
    }
}
