namespace LS
{
    /// <summary>
    /// (int) is the index into VillainsCharacter.VillainsList; the two bosses come last.
    /// None lies outside the list and means no forced villain.
    /// </summary>
    public enum LSTitens
    {
        DhaatuRaja,
        RhinoMutant,
        BacteriaMonster,
        BarfeelaDanav,
        OctoDanav,
        GutterGuru,
        Mummy,
        CrocoDanav,
        Teddy,
        KhatarnakMakdi,
        LordBoga,
        JangliJoker,
        DangerousFrog,
        Kallu,
        SkeletonSoldier,
        PugluPuppetiya,
        StoneAliens,
        DinosaurSkeleton,
        None
    }
}
