/*
 * Exposes the engine's _EngineInput as a public class without adding any members.
 */
using Lanralin.Gaming.Engine;
public class EngineInput: _EngineInput
{}
