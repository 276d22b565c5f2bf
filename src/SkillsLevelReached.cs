using System;

/// <summary>
/// Skill level at which diamonds are earned; typ names the remote key.
/// </summary>
[Serializable]
public struct SkillsLevelReached
{
    public LS.LSSkills typ;
    public int lvl;
}
