// A stand-in for the Unity engine, not the engine: the values, input, sound, particles, UI and
// scene requests that the scripts in src/Assets/Program call, and only those members.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float d = (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (d <= maxDistanceDelta) return target;
            return new Vector3(current.x + dx / d * maxDistanceDelta, current.y + dy / d * maxDistanceDelta, current.z + dz / d * maxDistanceDelta);
        }
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space, B, C }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        // Held this frame and not the frame before.
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.before.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Random
    {
        static System.Random seeded = new System.Random(1);
        public static float value => (float)seeded.NextDouble();
    }

    // What OnTriggerEnter2D receives; a circle whose radius the host sets.
    public class Collider2D : Behaviour
    {
        public float radius;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    // A clip is only a name here: there is no sound.
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        // Kept between 0 and 1, as Unity keeps it.
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.load = sceneName;
    }
}
