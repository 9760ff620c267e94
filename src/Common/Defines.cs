/*
 * Keeps a zero Vector2 in one shared static field.
 */
using UnityEngine;

namespace Common
{
    public static class Defines
    {
        public static readonly Vector2 Vector2Zero = new Vector2(0, 0);
    }
}
