// A plain stand-in of the game engine's modules (the engine is a host these machines lack): time, input,
// sphere physics, camera, animator, audio, rigidbody, scrollbar and scenes, holding only the members
// that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using NV = System.Numerics.Vector3;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        internal static float now, real;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetMouseButton(int button) => Host.buttons.Contains(button);

        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public struct Ray
    {
        internal Vector3 origin, direction;

        internal Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    /// <summary>
    /// A sphere of radius about its object's position.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct LayerMask { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider that the ray enters within maxDistance; one it starts inside is passed.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider c in Host.Components().OfType<Collider>())
            {
                NV offset = ray.origin.N - c.transform.position.N;
                float b = NV.Dot(offset, ray.direction.N), outside = offset.LengthSquared() - c.radius * c.radius;
                if (outside <= 0 || b * b < outside)
                {
                    continue;
                }
                float distance = -b - MathF.Sqrt(b * b - outside);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * distance };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Every collider that a sphere of radius touches on its way from origin along direction.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            NV way = direction.normalized.N;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Host.Components().OfType<Collider>())
            {
                NV offset = c.transform.position.N - origin.N;
                float along = Math.Clamp(NV.Dot(offset, way), 0, maxDistance);
                if ((offset - way * along).Length() <= radius + c.radius)
                {
                    hits.Add(new RaycastHit { collider = c, point = new Vector3(origin.N + way * along) });
                }
            }
            return hits.ToArray();
        }
    }

    public class Camera : Component
    {
        public static Camera main => Host.Components().OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        /// <summary>
        /// Casts from the camera through that pixel, with a 60 degree tall view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float perPixel = MathF.Tan(MathF.PI / 6) / (Screen.height / 2f);
            NV through = new NV((pos.x - Screen.width / 2f) * perPixel, (pos.y - Screen.height / 2f) * perPixel, 1);
            return new Ray(transform.position, new Vector3(NV.Transform(through, transform.rotation.q)));
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
        internal readonly float length;

        /// <summary>
        /// The host's call: a clip with no sound, that lasts length seconds.
        /// </summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float end;

        public void Play() => end = Time.real + (clip?.length ?? 0);

        public bool isPlaying => Time.real < end;
    }

    /// <summary>
    /// A ball on the ground: each frame it turns by its angular velocity and rolls by it.
    /// </summary>
    public class Rigidbody : Component
    {
        internal NV angularVelocity;

        public void AddTorque(Vector3 torque) => angularVelocity += torque.N;
    }

    public static class Application
    {
        public static void Quit() => Host.quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Scrollbar : Component
    {
        float value;

        public float size
        {
            get => value;
            set => this.value = Math.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };
    }
}
