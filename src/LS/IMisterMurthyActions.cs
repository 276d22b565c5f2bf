namespace LS
{
    /// <summary>
    /// Receives the damage MisterMurthy deals.
    /// </summary>
    public interface IMisterMurthyActions
    {
        void OnDamage(double damage);
    }
}
