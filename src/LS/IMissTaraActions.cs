namespace LS
{
    /// <summary>
    /// Receives the damage MissTara deals.
    /// </summary>
    public interface IMissTaraActions
    {
        void OnDamage(double damage);
    }
}
