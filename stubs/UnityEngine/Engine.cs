// Stand-in for the rest of the Unity engine that the scripts use: Time, Application, PlayerPrefs,
// Debug, Input, AndroidJavaClass, Social, Camera, Light, audio, particles, textures, physics and the
// attributes. Nothing renders, plays sound or simulates physics: these keep their values.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Fixed here. In Unity this is the version string set for the project.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static void Quit() { Host.Print("Application.Quit"); }
    }

    /// <summary>Kept in memory for the run, across scene loads.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteAll() { store.Clear(); }
        public static void SetInt(string key, int value) { store[key] = value; }
        public static void SetFloat(string key, float value) { store[key] = value; }
        public static void SetString(string key, string value) { store[key] = value; }
        public static int GetInt(string key) { return store.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return store.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return store.TryGetValue(key, out object v) && v is string s ? s : ""; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Host.Print("Error: " + message); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True for a key the host holds this frame and did not hold the frame before.</summary>
        public static bool GetKeyDown(KeyCode key) { return Host.held.Contains(key) && !Host.heldBefore.Contains(key); }
    }

    /// <summary>The Android activity is not here: each call is printed.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Host.Print("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    /// <summary>Sign-in is never had here, so the user stays signed out and reports fail.</summary>
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback(false);
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
        }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public Matrix4x4 projectionMatrix = Matrix4x4.Perspective(60f, 16f / 9f, 0.3f, 1000f);

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
        public bool enableEmission = true;
        public bool isPlaying;
        /// <summary>
        /// Empty here. Unity's Clear removes the system's live particles.
        /// </summary>
        public void Clear() { }
        public void Play() { isPlaying = true; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The texture, rect and pivot are ignored, unlike Unity, which builds the sprite from
            // them.
            return new Sprite { name = "Sprite" };
        }
    }

    /// <summary>There is no network here: a request fails and loads nothing.</summary>
    public class WWW
    {
        public WWW(string url) { }
        public void LoadImageIntoTexture(Texture2D texture) { }
    }

    public static class GUI
    {
        public static bool enabled = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

    public enum ForceMode { Impulse = 1 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// An impulse on a body of unit mass away from the centre, lowered by upwardsModifier,
        /// fading to nothing at the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            // mode is never read and there is no mass. Every call changes velocity as an impulse
            // on unit mass, while Unity divides by the body's mass and honours the mode. A radius
            // of 0 pushes nothing at any positive distance, unlike Unity, which then applies the
            // full force at any distance.
            Vector3 centre = explosionPosition - Vector3.up * upwardsModifier;
            float distance = Vector3.Distance(transform.position, centre);
            if (distance > explosionRadius) return;
            float push = explosionForce * (1f - distance / explosionRadius);
            velocity = velocity + (transform.position - centre).normalized * push;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        /// <summary>Colliders on active objects whose position lies within radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            // Only each collider's transform position is measured. Unity tests the collider's
            // shape against the sphere.
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && Vector3.Distance(c.transform.position, position) <= radius) found.Add(c);
            return found.ToArray();
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
