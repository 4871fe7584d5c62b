using UnityEngine;

// Sets the queue of all materials at startup
// Based on https://docs.unity3d.com/Documentation/ScriptReference/index.Writing_Surface_Shaders.html
[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
    /// <summary>
    /// Each entry sets the queue for the material at the same index, and extra entries on either
    /// side are ignored. 3000 is Unity's Transparent queue.
    /// </summary>
    [SerializeField]
    protected int[] m_queues = new int[] { 3000 };

    protected void Awake()
    {
        // The materials call creates instance copies for this renderer only.
        var materials = GetComponent<Renderer>().materials;
        for (int i = 0; i < materials.Length && i < m_queues.Length; ++i)
        {
            materials[i].renderQueue = m_queues[i];
        }
    }
}
