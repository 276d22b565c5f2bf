using System;

/// <summary>
/// Hero level at which diamonds are earned; typ names the remote key.
/// </summary>
[Serializable]
public struct HeroLevelReached
{
    public LS.LSHeros typ;
    public int lvl;
}
