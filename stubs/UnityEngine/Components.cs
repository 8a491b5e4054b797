// Stand-in for Unity's built-in components and assets that the scripts use: UI (UnityEngine.UI), CanvasGroup,
// RectTransform, audio, particles, animation, navigation, physics, materials, textures and sprites. They keep
// their state and draw nothing; the agent moves and the explosion force pushes for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Centred on a middle pivot and sized by sizeDelta alone; in Unity, stretched anchors also
        /// add the parent's size.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class CanvasGroup : MonoBehaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { name = texture.name };
    }

    public class AudioClip : Object { }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            Plays(clip);
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => Plays(clip);
        void Plays(AudioClip sound) => Debug.Log("Sound: " + gameObject.name + " plays " + sound?.name);
    }

    public class ParticleSystem : MonoBehaviour
    {
        public bool isPlaying { get; private set; }
        public void Play(bool withChildren = true) => Each(withChildren, true);
        public void Stop(bool withChildren = true) => Each(withChildren, false);
        void Each(bool withChildren, bool playing)
        {
            var systems = withChildren ? gameObject.Descendants(false).SelectMany(g => g.components).OfType<ParticleSystem>() : new[] { this };
            foreach (var p in systems.ToList()) p.isPlaying = playing;
        }
    }

    public class AnimationClip : Object { }

    public class Animation : MonoBehaviour
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        public string playing;
        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips.Add(clip);
        }
        public AnimationClip GetClip(string name) => clips.FirstOrDefault(c => c.name == name);
        public bool IsPlaying(string name) => playing == name;
        /// <summary>
        /// Switches at once and stays playing until the next CrossFade; in Unity the blend takes
        /// time, and a clip that doesn't loop stops at its end.
        /// </summary>
        public void CrossFade(string animation) => playing = animation;
    }

    public class SkinnedMeshRenderer : MonoBehaviour
    {
        Material[] shared = new Material[0];
        // As in Unity, the getter hands out a copy: a change counts only once the array is assigned back.
        public Material[] materials { get => (Material[])shared.Clone(); set => shared = (Material[])value.Clone(); }
    }

    public class Light : MonoBehaviour { }

    public class NavMeshPath { }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        // Flat ground at height 0 everywhere: the nearest point is straight below or above.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Ignores maxDistance and areaMask and never fails; Unity returns false when no
            // NavMesh lies within maxDistance.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return true;
        }
    }

    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8;
        public bool updateRotation = true;
        public Vector3 destination;
        bool hasPath;
        public NavMeshPath path { get; } = new NavMeshPath();
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath) return;
            var to = destination - transform.position;
            float step = speed * Time.deltaTime;
            // Moves straight at full speed, ignoring acceleration, rotation and obstacles, unlike
            // Unity's agent, which follows a NavMesh path.
            transform.position = to.magnitude <= step ? destination : transform.position + to.normalized * step;
        }
    }

    public class Collider : MonoBehaviour
    {
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class Rigidbody : MonoBehaviour
    {
        public float mass = 1;
        public bool freezeRotation;
        public Vector3 velocity;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var from = explosionPosition - new Vector3(0, upwardsModifier, 0);
            var to = transform.position - from;
            float distance = to.magnitude;
            if (distance > explosionRadius) return;
            // Falls off linearly: 10 at distance 1 of radius 4 gives 7.5. Force acts at once like
            // Impulse, while Unity spreads it over the physics step.
            float force = explosionForce * (1 - distance / explosionRadius);
            velocity = velocity + to.normalized * (mode == ForceMode.Impulse || mode == ForceMode.Force ? force / mass : force);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collision(GameObject other) => gameObject = other;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            UnityHost.SceneObjects(true).SelectMany(g => g.components).OfType<Collider>()
                .Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        Material _material;
        public Material material { get => _material ?? (_material = new Material()); set => _material = value; }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float _fillAmount = 1;
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp(value, 0, 1); }
    }

    public class RawImage : Graphic { }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : MonoBehaviour { }

    public class GridLayoutGroup : MonoBehaviour { }
}
