/*
 * A Titan villain whose constructor only sets _baseHP and _goldBonus, by default 1 and 2.
 */
namespace LS
{
    class GutterGuru : Titan
    {
        public GutterGuru(float baseHP = 1, int remoteBaseGold = 2)
        {
            _baseHP = baseHP;
            _goldBonus = remoteBaseGold;
        }
    }
}
