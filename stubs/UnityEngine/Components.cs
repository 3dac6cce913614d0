// Stands in for the Unity engine: the built-in components the scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // The mass is 1, so an impulse adds itself to the velocity.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public enum ForceMode2D { Impulse }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool flipY;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        // The screen is 1920 × 1080 pixels; the view is 2 × orthographicSize high around the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float high = 2 * orthographicSize;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / 1920 - 0.5f) * high * 16 / 9, c.y + (position.y / 1080 - 0.5f) * high, c.z + position.z);
        }
    }

    // Plays nothing aloud: it keeps the playing state the scripts read.
    public class AudioSource : Component
    {
        bool paused;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; paused = false; }
        public void Pause() { paused |= isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
    }

    // Animations are not drawn here.
    public class Animator : Component
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) => parameters.TryGetValue(name, out int value) ? value : 0;
    }
}
