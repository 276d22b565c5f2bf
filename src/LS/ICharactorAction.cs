namespace LS
{
    /// <summary>
    /// Receives the damage a character deals.
    /// </summary>
    public interface ICharactorAction
    {
        void OnDamage(double damage);
    }
}
