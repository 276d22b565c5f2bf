/*
 * Exposes the engine's _EngineInputMBox as a public class without adding any members.
 */
using Lanralin.Gaming.Engine;

public class EngineInputMBox: _EngineInputMBox
{}
