using System;

namespace Common
{
    /// <summary>
    /// Values of a path that are set in the inspector.
    /// </summary>
    [Serializable]
    public class PathProps
    {
        public float Speed;
        // A negative offset delays the start of an AttackPath.
        public float TimeOffset;
    }
}
