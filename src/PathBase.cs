using Common;
using UnityEngine;

/// <summary>
/// A path that yields one movement step per call, from the start that Reset sets.
/// </summary>
public abstract class PathBase : PathProps
{
    public abstract void Reset();

    public abstract Vector2 GetNextStep();
}
