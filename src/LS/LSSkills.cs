namespace LS
{
    /// <summary>
    /// Slot order of Info.skills, RemoteData.skillsData and SkillsLevelReached, and of the
    /// skill animatables in the inspector. Saved as int, so do not renumber.
    /// </summary>
    public enum LSSkills
    {
        PunjaAttack = 0,
        SuperStrength = 1,
        RoarAttack = 2,
        SuperTackle = 3,
        ScarfStrike = 4
    }
}
