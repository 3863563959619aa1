// Stand-in for the Unity engine: the components that the scripts read and set, and the editor attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored here, while Unity sets only parameters its controller defines and
        /// warns on others.
        /// </summary>
        public void SetBool(string name, bool value) => _bools[name] = value;

        public bool GetBool(string name) => _bools.TryGetValue(name, out var value) && value;
    }

    public enum RigidbodyType2D
    {
        Dynamic
    }

    /// <summary>
    /// The frame loop moves its transform by velocity each frame.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1f;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Camera : Component
    {
        public bool orthographic;
        public float orthographicSize;
        public float aspect;

        public static Camera main => Engine.Objects
            .Where(item => item.activeInHierarchy && item.CompareTag("MainCamera"))
            .Select(item => item.GetComponent<Camera>())
            .FirstOrDefault(camera => camera != null);
    }

    public class AudioSource : Component
    {
        private float _volume = 1f;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get => _volume;
            set => _volume = Mathf.Clamp(value, 0f, 1f);
        }

        /// <summary>
        /// isPlaying then stays true until Stop, while in Unity it turns false when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
