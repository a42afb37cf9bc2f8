using System;

/// <summary>
/// A civilian of the stage; its escape counts in mission event 12.
/// </summary>
[Serializable]
public class AI_CIVILIAN_BASE : AI_Base
{
}
