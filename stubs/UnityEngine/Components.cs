// Stand-in for the game engine, which these machines lack (not the engine's code): the physics,
// sprite, animation, sound and camera components that src/ and the host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Mass 1 and no gravity; the host moves it by velocity every frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius => radius * MathF.Max(MathF.Abs(transform.localScale.x), MathF.Abs(transform.localScale.y));

        internal bool Contains(Vector2 point) => Vector2.Distance(transform.position, point) < WorldRadius;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public bool flipY;
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    /// <summary>Blank placeholder art of a given size.</summary>
    public class Sprite : Object
    {
        public Bounds bounds { get; }

        public Sprite(float width, float height)
        {
            bounds = new Bounds { size = new Vector3(width, height, 0) };
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    /// <summary>There is no sound here: Play only marks it as playing.</summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    /// <summary>An orthographic camera on a screen of 1280 by 720 pixels, origin at the bottom left.</summary>
    public class Camera : Component
    {
        const float pixelWidth = 1280;
        const float pixelHeight = 720;
        public float orthographicSize = 5;

        public float aspect => pixelWidth / pixelHeight;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float UnitsPerPixel => orthographicSize / (pixelHeight / 2);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - pixelWidth / 2) * UnitsPerPixel,
                               eye.y + (position.y - pixelHeight / 2) * UnitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) / UnitsPerPixel + pixelWidth / 2,
                               (position.y - eye.y) / UnitsPerPixel + pixelHeight / 2, position.z - eye.z);
        }
    }
}
