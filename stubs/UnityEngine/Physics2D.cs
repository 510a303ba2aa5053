// Stand-in for the UnityEngine game engine API (not available here): 2D colliders (box, circle, and a
// polygon that acts as the sprite's box; rotation is ignored) and Physics2D.OverlapPointAll, all in
// world space.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        /// <summary>False when the collider is disabled or its object is not active.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            return !destroyed && enabled && gameObject.activeInHierarchy && Contains(point);
        }

        internal abstract bool Contains(Vector2 point);

        // The sprite's size in its own units, if the object shows a sprite.
        internal bool SpriteSize(out Vector2 size)
        {
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            if (renderer != null && IsAlive(renderer.sprite))
            {
                Vector3 s = renderer.sprite.bounds.size;
                size = new Vector2(s.x, s.y);
                return true;
            }
            size = Vector2.one;
            return false;
        }

        internal bool BoxContains(Vector2 size, Vector2 point)
        {
            Vector3 scale = transform.lossyScale;
            float halfX = size.x * Math.Abs(scale.x) * 0.5f;
            float halfY = size.y * Math.Abs(scale.y) * 0.5f;
            Vector3 center = transform.position;
            return halfX > 0f && halfY > 0f && Math.Abs(point.x - center.x) <= halfX && Math.Abs(point.y - center.y) <= halfY;
        }
    }

    /// <summary>Size: the sprite's when added to an object with a sprite, else (1, 1).</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override void OnAdded()
        {
            Vector2 s;
            SpriteSize(out s);
            size = s;
        }

        internal override bool Contains(Vector2 point)
        {
            return BoxContains(size, point);
        }
    }

    /// <summary>Radius: half the sprite's larger side when added to an object with a sprite, else 0.5.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override void OnAdded()
        {
            Vector2 s;
            if (SpriteSize(out s))
            {
                radius = Math.Max(s.x, s.y) * 0.5f;
            }
        }

        internal override bool Contains(Vector2 point)
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            return r > 0f && Vector2.Distance(point, transform.position) <= r;
        }
    }

    /// <summary>
    /// Acts as the bounding box of its points (local units). The default points are the corners of
    /// the sprite the object shows when it is added (a 1x1 box without one).
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = Corners(Vector2.one);

        internal override void OnAdded()
        {
            Vector2 s;
            SpriteSize(out s);
            points = Corners(s);
        }

        static Vector2[] Corners(Vector2 size)
        {
            float w = size.x * 0.5f, h = size.y * 0.5f;
            return new[] { new Vector2(-w, -h), new Vector2(w, -h), new Vector2(w, h), new Vector2(-w, h) };
        }

        internal override bool Contains(Vector2 point)
        {
            if (points == null || points.Length == 0)
            {
                return false;
            }
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector2 p in points)
            {
                minX = Math.Min(minX, p.x);
                maxX = Math.Max(maxX, p.x);
                minY = Math.Min(minY, p.y);
                maxY = Math.Max(maxY, p.y);
            }
            Vector3 scale = transform.lossyScale;
            Vector3 position = transform.position;
            Vector2 local = new Vector2(point.x - position.x, point.y - position.y);
            float sx = Math.Abs(scale.x), sy = Math.Abs(scale.y);
            return maxX > minX && maxY > minY && sx > 0f && sy > 0f
                && local.x >= minX * sx && local.x <= maxX * sx && local.y >= minY * sy && local.y <= maxY * sy;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The enabled colliders of active objects that contain the point, by increasing z (then in
        /// creation order).
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Component c in EngineLoop.Components)
            {
                if (c is Collider2D collider && collider.OverlapPoint(point))
                {
                    found.Add(collider);
                }
            }
            // OrderBy is stable: creation order is kept between equal depths.
            return found.OrderBy(c => c.transform.position.z).ToArray();
        }
    }
}
