// Stand-in for the Unity engine, not Unity itself: physics values (no simulation; contacts come
// from the host), audio, light, camera, quality and the UI, kept as plain state.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        // A force over one physics step, on a body of mass 1.
        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * UnityPlayer.frame;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    /// <summary>
    /// Camera.main here checks only that the object is active; Unity also requires the Camera
    /// component to be enabled.
    /// </summary>
    public class Camera : Behaviour
    {
        // The active camera tagged MainCamera.
        public static Camera main => UnityPlayer.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class CanvasGroup : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Cubemap : Object
    {
    }

    // There is no sound device: playing is a no-op.
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1f;

        public void Play()
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    // No animation is played.
    public class Animator : Behaviour
    {
        public void SetInteger(string name, int value)
        {
        }
    }

    public static class QualitySettings
    {
        static int level;

        /// <summary>
        /// Only the index is stored and applyExpensiveChanges is ignored; Unity also switches the
        /// actual quality settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public static class RenderSettings
    {
        public static Rendering.DefaultReflectionMode defaultReflectionMode;
        public static Cubemap customReflection;
    }
}

namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode
    {
        Skybox,
        Custom
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
        public int resizeTextMaxSize;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Nothing clamps value here; Unity's Slider keeps it between its minValue and maxValue.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : Behaviour
    {
    }
}

// Named only in the scripts' using lines; each namespace holds nothing that they call.
namespace UnityEngine.Audio
{
    internal class Unused
    {
    }
}

namespace UnityEngine.Events
{
    internal class Unused
    {
    }
}

namespace UnityEngine.Advertisements
{
    internal class Unused
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal class Unused
    {
    }
}
