// Stand-in for the Unity engine's built-in components: cameras, renderers, texts, sound,
// animation, particles and the plain physics of CharacterController, BoxCollider and Rigidbody.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub fixes the aspect at 16:9, whereas in Unity it follows the screen or view size.
        /// </summary>
        public float aspect = 16f / 9f;
        /// <summary>
        /// This stub returns the first Camera in the scene whatever its tag, whereas Unity looks
        /// for a camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Material
    {
        public Color color;
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        string shown;
        public string text { get => shown; set => Engine.PrintChange("TextMesh " + name, ref shown, value); }
    }

    public class GUIText : Component
    {
        string shown;
        public string text { get => shown; set => Engine.PrintChange("GUIText " + name, ref shown, value); }
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("sound " + name);
    }

    public class AnimationClip : Object { }

    public class Animation : Component
    {
        // Every clip plays for a second.
        float until = -1;
        public bool isPlaying => Time.time < until;

        public void Play(string animation)
        {
            Console.WriteLine("animation " + animation);
            until = Time.time + 1;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Collider : Component { }

    /// <summary>A box of localScale centred on its position.</summary>
    public class BoxCollider : Collider
    {
        public bool isTrigger;
        internal Vector3 min => transform.position - transform.localScale / 2;
        internal Vector3 max => transform.position + transform.localScale / 2;

        // Whether the segment from a to b meets the box.
        internal bool Meets(Vector3 a, Vector3 b)
        {
            float enter = 0, leave = 1;
            for (int i = 0; i < 3; i++)
            {
                float d = b[i] - a[i];
                if (d == 0)
                {
                    if (a[i] < min[i] || a[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - a[i]) / d, t2 = (max[i] - a[i]) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave;
        }
    }

    /// <summary>Its position is the point at its feet.</summary>
    public class CharacterController : Collider
    {
        public bool isGrounded;
        public Vector3 velocity;

        /// <summary>
        /// This stub only stops a fall onto the top of a non-trigger box, with no walls or
        /// ceilings, whereas Unity's CharacterController collides on every side.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            var boxes = GameObject.scene.SelectMany(g => g.components).OfType<BoxCollider>().ToList();
            isGrounded = false;
            foreach (BoxCollider box in boxes.Where(b => !b.isTrigger))
            {
                Vector3 min = box.min, max = box.max;
                if (to.x >= min.x && to.x <= max.x && to.z >= min.z && to.z <= max.z && from.y >= max.y - 0.001f && to.y <= max.y)
                {
                    to.y = max.y;
                    isGrounded = true;
                }
            }
            velocity = (to - from) / Time.deltaTime;
            transform.position = to;
            foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger && !b.Meets(from, from) && b.Meets(from, to)))
                Engine.Send(trigger.gameObject, "OnTriggerEnter", this);
        }
    }

    /// <summary>Mass 1, no gravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
        void FixedUpdate() => transform.position += velocity * Time.deltaTime;
    }
}
