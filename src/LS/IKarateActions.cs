namespace LS
{
    /// <summary>
    /// Receives the damage Karate deals.
    /// </summary>
    public interface IKarateActions
    {
        void OnDamage(double damage);
    }
}
