// Stand-in for Unity (UnityEngine): the built-in components the game uses. Nothing is drawn or
// heard: cameras, renderers, materials, meshes, particles and audio keep their state, and audio
// prints what it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string i_Header)
        {
        }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string i_Tooltip)
        {
        }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float i_Min, float i_Max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here. Unity adds the required component when the script is added
        /// with AddComponent, but this stub adds nothing.
        /// </summary>
        public RequireComponent(Type i_Type)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string i_MenuName)
        {
        }
    }

    /// <summary>An orthographic camera: viewport points over Screen's size and its orthographicSize.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5.0f;

        public static Camera main
        {
            get
            {
                // Unity returns the first enabled Camera tagged MainCamera. This stub takes the
                // first active tagged object instead, so the result is null if that object lacks a
                // Camera, and a disabled Camera is still returned.
                GameObject found = PlayerLoop.GameObjects.FirstOrDefault(gameObject => gameObject.activeInHierarchy && gameObject.CompareTag("MainCamera"));
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 ScreenToViewportPoint(Vector3 i_Position)
        {
            return new Vector3(i_Position.x / Screen.width, i_Position.y / Screen.height, i_Position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 i_Position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (i_Position - transform.position);
            return new Vector3(local.x / (2 * orthographicSize * aspect) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }

    /// <summary>Its world box is its center and size scaled by the transform, without rotation.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                // Unity's bounds grow to enclose a rotated box. Here rotation is ignored, so a
                // turned box keeps its unrotated extent.
                Vector3 scale = transform.lossyScale;
                Vector3 worldSize = Vector3.Scale(scale, size);
                return new Bounds(transform.position + Vector3.Scale(scale, center),
                                  new Vector3(Mathf.Abs(worldSize.x), Mathf.Abs(worldSize.y), Mathf.Abs(worldSize.z)));
            }
        }
    }

    /// <summary>Keeps its box; 2D physics does not run.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, new Vector3(size.x, size.y, 0))); }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
    }

    public class Collider2D : Component
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>
    /// Unity also has VelocityChange, and its members carry other numeric values, so casting ints
    /// to this enum does not match Unity.
    /// </summary>
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1.0f;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 i_Force, ForceMode i_Mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }

            switch (i_Mode)
            {
                case ForceMode.Force:
                    // Unity accumulates forces and applies them in the next physics step. Here the
                    // velocity changes at once, scaled by fixedDeltaTime.
                    velocity += i_Force * (Time.fixedDeltaTime / mass);
                    break;
                case ForceMode.Acceleration:
                    velocity += i_Force * Time.fixedDeltaTime;
                    break;
                case ForceMode.Impulse:
                    velocity += i_Force / mass;
                    break;
            }
        }
    }

    public static class Physics
    {
        private static HashSet<(BoxCollider, BoxCollider)> s_Overlaps = new HashSet<(BoxCollider, BoxCollider)>();

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>A body that is not kinematic falls by gravity when it uses it, and moves by its velocity.</summary>
        internal static void Simulate(float i_DeltaTime)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(body => !body.isKinematic))
            {
                if (body.useGravity)
                {
                    body.velocity += gravity * i_DeltaTime;
                }

                body.transform.position += body.velocity * i_DeltaTime;
            }
        }

        /// <summary>
        /// Boxes that begin to overlap, where at least one side has a Rigidbody, call
        /// OnTriggerEnter on the behaviours of both objects.
        /// </summary>
        internal static void CheckTriggers()
        {
            List<BoxCollider> colliders = Object.FindObjectsOfType<BoxCollider>().Where(collider => collider.enabled).ToList();
            List<Bounds> bounds = colliders.Select(collider => collider.bounds).ToList();
            List<bool> hasBody = colliders.Select(collider => collider.attachedRigidbody != null).ToList();
            HashSet<(BoxCollider, BoxCollider)> overlaps = new HashSet<(BoxCollider, BoxCollider)>();
            List<(BoxCollider, BoxCollider)> entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Unity fires this only when at least one collider is a trigger. This stub has
                    // no trigger flag, so any overlapping boxes fire it, and there is no
                    // OnTriggerExit or OnTriggerStay.
                    if ((hasBody[i] || hasBody[j]) && colliders[i].gameObject != colliders[j].gameObject && bounds[i].Intersects(bounds[j]))
                    {
                        (BoxCollider, BoxCollider) pair = (colliders[i], colliders[j]);
                        overlaps.Add(pair);
                        if (!s_Overlaps.Contains(pair) && !s_Overlaps.Contains((colliders[j], colliders[i])))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }

            s_Overlaps = overlaps;
            foreach ((BoxCollider a, BoxCollider b) in entered)
            {
                sendTrigger(a, b);
                sendTrigger(b, a);
            }
        }

        private static void sendTrigger(Collider i_Self, Collider i_Other)
        {
            if (i_Self != null && i_Other != null && i_Self.gameObject.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in i_Self.GetComponents<MonoBehaviour>())
                {
                    PlayerLoop.SendMessage(behaviour, "OnTriggerEnter", i_Other);
                }
            }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        public int renderQueue = 2000;

        public Material(string i_Name)
        {
            name = i_Name;
        }

        public Material(Material i_Source)
        {
            name = i_Source.name + " (Instance)";
            renderQueue = i_Source.renderQueue;
            foreach (KeyValuePair<string, Color> color in i_Source.m_Colors)
            {
                m_Colors[color.Key] = color.Value;
            }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Color GetColor(string i_Name)
        {
            return m_Colors.TryGetValue(i_Name, out Color color) ? color : Color.white;
        }

        public void SetColor(string i_Name, Color i_Color)
        {
            m_Colors[i_Name] = i_Color;
        }
    }

    /// <summary>material and materials give this renderer its own copies on first read, as in Unity.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        private bool m_Instanced;

        public Material sharedMaterial
        {
            get { return sharedMaterials.FirstOrDefault(); }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    sharedMaterials = sharedMaterials.Select(material => new Material(material)).ToArray();
                    m_Instanced = true;
                }

                return sharedMaterials.ToArray();
            }
            set
            {
                sharedMaterials = value.ToArray();
                m_Instanced = true;
            }
        }

        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class LineRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Unity removes the trail's points here. This stub keeps no points, so the call does
        /// nothing.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class ParticleSystem : Component
    {
    }

    /// <summary>A mesh: vertices, triangles and the extra per-vertex channels a shader reads.</summary>
    public class Mesh : Object
    {
        private readonly Dictionary<int, List<Vector3>> m_Uvs = new Dictionary<int, List<Vector3>>();

        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        public int vertexCount
        {
            get { return vertices.Length; }
        }

        public void SetUVs(int i_Channel, List<Vector3> i_Uvs)
        {
            m_Uvs[i_Channel] = i_Uvs.ToList();
        }

        public void GetUVs(int i_Channel, List<Vector3> i_Uvs)
        {
            i_Uvs.Clear();
            if (m_Uvs.TryGetValue(i_Channel, out List<Vector3> uvs))
            {
                i_Uvs.AddRange(uvs);
            }
        }
    }

    /// <summary>mesh gives this filter its own copy of a shared mesh on first read, as in Unity.</summary>
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        private bool m_Instanced;

        public Mesh mesh
        {
            get
            {
                if (!m_Instanced && sharedMesh != null)
                {
                    // Only vertices and triangles are copied, so UV channels set with SetUVs are
                    // left behind, while Unity's instance copies all mesh data.
                    sharedMesh = new Mesh { name = sharedMesh.name + " Instance", vertices = sharedMesh.vertices.ToArray(), triangles = sharedMesh.triangles.ToArray() };
                    m_Instanced = true;
                }

                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                m_Instanced = true;
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    /// <summary>Plays nothing; prints the clip it would play, and "muted" when muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1.0f;

        public bool isPlaying { get; private set; }

        private void print(AudioClip i_Clip, string i_What)
        {
            Console.WriteLine($"{i_What} {(i_Clip == null ? "none" : i_Clip.name)}{(mute ? " muted" : string.Empty)}");
        }

        public void Play()
        {
            isPlaying = clip != null;
            print(clip, "Play");
        }

        public void PlayOneShot(AudioClip i_Clip)
        {
            print(i_Clip, "PlayOneShot");
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1.0f;
    }
}
