// Stand-in for the Unity engine, not the engine: the built-in components that the scripts under
// src/ use. Nothing is drawn or heard; each keeps what it is set to, for a driver to read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material { get; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            return offsets.TryGetValue(propertyName, out var offset) ? offset : Vector2.zero;
        }
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for with Play (stand-in only).</summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying here stays true until Play runs again with no clip; in Unity it turns
            // false when a clip that does not loop ends.
            isPlaying = clip != null;
        }
    }

    /// <summary>An orthographic camera looking along z, its view centred on its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>())
                    .FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float UnitsPerPixel
        {
            get { return 2 * orthographicSize / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                centre.y + (position.y - Screen.height / 2f) * UnitsPerPixel, centre.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3((position.x - centre.x) / (Screen.width * UnitsPerPixel) + 0.5f,
                (position.y - centre.y) / (Screen.height * UnitsPerPixel) + 0.5f, position.z - centre.z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>The point of the box nearest to the given one, in world units.</summary>
        internal Vector2 Nearest(Vector2 point)
        {
            var scale = transform.localScale;
            for (var t = transform.parent; t != null; t = t.parent)
            {
                scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y);
            }
            var half = new Vector2(Mathf.Abs(size.x * scale.x) / 2, Mathf.Abs(size.y * scale.y) / 2);
            var centre = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            return new Vector2(Mathf.Clamp(point.x, centre.x - half.x, centre.x + half.x),
                Mathf.Clamp(point.y, centre.y - half.y, centre.y + half.y));
        }
    }

    /// <summary>A body with a velocity; each fixed step moves it. No gravity, no collision.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            // Every layer is searched here; Unity's OverlapPoint by default skips the Ignore
            // Raycast layer.
            return OverlapCircle(point, 0f, ~0);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            // Only BoxCollider2D, one per object and unrotated, is tested here, and the first hit
            // in creation order wins; Unity tests every 2D collider shape.
            return Engine.objects.Where(o => o.activeInHierarchy && (layerMask >> o.layer & 1) == 1)
                .Select(o => o.GetComponent<BoxCollider2D>())
                .FirstOrDefault(c => c != null && c.enabled && Vector2.Distance(c.Nearest(point), point) <= radius);
        }
    }
}
