// Stand-in for the Unity engine's built-in components (UnityEngine): physics as plain ray tests
// against spheres, and audio, animator, particle, camera and canvas state kept for reading; nothing
// is rendered or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // Each active collider stands as a sphere of this radius at its object.
        const float radius = 1f;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit { distance = Mathf.Infinity };
            Vector3 ray = direction.normalized;
            foreach (Collider collider in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .Select(o => o.GetComponent<Collider>()).Where(c => c != null && c.enabled))
            {
                Vector3 toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, ray);
                float squared = Vector3.Dot(toCentre, toCentre);
                float miss = squared - along * along;
                if (squared <= radius * radius || miss > radius * radius)
                    continue;
                float distance = along - System.MathF.Sqrt(radius * radius - miss);
                if (distance >= 0 && distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = collider.transform, point = origin + ray * distance, distance = distance };
            }
            return hitInfo.transform != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class CapsuleCollider : Collider
    {
        public int direction = 1;
        public float height = 2;
        public Vector3 center;
    }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        /// <summary>
        /// Interpolation starts as Interpolate here, unlike Unity, where a new Rigidbody defaults
        /// to None.
        /// </summary>
        public RigidbodyInterpolation interpolation = RigidbodyInterpolation.Interpolate;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// Any parameter name is stored, unlike Unity, which ignores with a warning a parameter its
        /// controller lacks.
        /// </summary>
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public float emissionRate = 10;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public EmissionModule emission => new EmissionModule { system = this };

        // A handle onto its particle system: setting rate changes the live emitter.
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public float rate { get => system.emissionRate; set => system.emissionRate = value; }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastOneShot;
        public int plays;

        public void Play()
        {
            if (enabled)
            {
                isPlaying = true;
                plays++;
            }
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled)
                lastOneShot = clip;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>
        /// The screen is fixed at 1920 by 1080 here, unlike Unity, which projects onto the real
        /// screen or target size.
        /// </summary>
        const float width = 1920, height = 1080;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = height / 2 / System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) / local.z;
            return new Vector3(width / 2 + local.x * scale, height / 2 + local.y * scale, local.z);
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
