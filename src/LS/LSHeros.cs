namespace LS
{
    /// <summary>
    /// Slot order of Info.heros and RemoteData.HeroData: (int) is the index. The names build
    /// remote keys and match the friends' animation-event strings. Saved as int, so do not renumber.
    /// LittleSingham is another name for slot 0, the tap hero.
    /// </summary>
    public enum LSHeros
    {
        Shingham = 0,
        Kavya = 1,
        Karate = 2,
        Babli = 3,
        Avishkar = 4,
        Mayor = 5,
        Montu = 6,
        Lattu = 7,
        LittleSingham = Shingham
    }
}
