/*
 * Exposes the engine's _DontDestroyOnLoad as a public class without adding any members.
 */
using Lanralin.Gaming.Engine;
public class DontDestroyOnLoad: _DontDestroyOnLoad
{}
