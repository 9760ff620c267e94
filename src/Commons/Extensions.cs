/*
 * Extension helpers: offsetting a position, a recursive search of a transform's descendants by
 * name prefix, changing only a sprite's alpha, and a viewport test of a renderer's position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Commons
{
    public static class Extensions
    {
        public static Vector3 MoveBy(this Vector3 position, Vector3 by)
        {
            return position + by;
        }

        public static Vector3 MoveBy(this Vector3 position, float x, float y, float z)
        {
            return position + new Vector3(x, y, z);
        }

        /// <summary>
        /// Every descendant whose name starts with nameStart, parents before their children.
        /// </summary>
        public static List<Transform> GetChildrenByNameStart(this Transform transform, string nameStart)
        {
            var found = new List<Transform>();
            foreach (Transform child in transform)
            {
                if (child.name.StartsWith(nameStart))
                {
                    found.Add(child);
                }
                // Recurses into every child, matching or not, so a match under a parent that does
                // not match is still found.
                found.AddRange(child.GetChildrenByNameStart(nameStart));
            }
            return found;
        }

        public static void SetAlpha(this SpriteRenderer renderer, float alpha)
        {
            var color = renderer.color;
            color.a = alpha;
            renderer.color = color;
        }

        public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
        {
            var point = camera.WorldToViewportPoint(renderer.transform.position);
            // Only the object's position is tested, in x and y against 0 to 1; e.g. a viewport
            // point of (0.5, 1.01) gives false even if part of the sprite shows.
            return point.x >= 0 && point.x <= 1 && point.y >= 0 && point.y <= 1;
        }
    }
}
