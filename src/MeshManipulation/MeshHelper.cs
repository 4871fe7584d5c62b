using System.Collections.Generic;
using UnityEngine;

namespace MeshManipulation
{
    /// <summary>
    /// Base for the mesh effects: reads the filter's mesh and writes one direction per vertex into
    /// it, for the displacement shader.
    /// </summary>
    public abstract class MeshHelper : MonoBehaviour
    {
        /// <summary>
        /// The UV channel the shader reads the per-vertex directions from.
        /// </summary>
        public const int k_DirectionsChannel = 2;

        public MeshFilter Filter;
        public bool RunInEditor;

        protected virtual void InitialSetup()
        {
            if (Filter == null)
            {
                Filter = GetComponent<MeshFilter>();
            }
        }

        /// <summary>
        /// A copy in which every triangle has its own three vertices, so vertexCount equals the
        /// triangle index count.
        /// </summary>
        protected Mesh ConvertMesh(Mesh i_Mesh)
        {
            Vector3[] vertices = i_Mesh.vertices;
            int[] triangles = i_Mesh.triangles;
            Vector3[] newVertices = new Vector3[triangles.Length];
            int[] newTriangles = new int[triangles.Length];

            for (int i = 0; i < triangles.Length; i++)
            {
                newVertices[i] = vertices[triangles[i]];
                newTriangles[i] = i;
            }

            return new Mesh { name = i_Mesh.name, vertices = newVertices, triangles = newTriangles };
        }

        protected bool ShouldRunUpdate()
        {
            return Application.isPlaying || RunInEditor;
        }

        protected bool GetMeshData(out Vector3[] o_Vertices, out int[] o_Triangles)
        {
            o_Vertices = null;
            o_Triangles = null;

            if (Filter == null || Filter.sharedMesh == null)
            {
                return false;
            }

            o_Vertices = Filter.sharedMesh.vertices;
            o_Triangles = Filter.sharedMesh.triangles;
            return true;
        }

        protected Vector3 GetVertexPosition(Vector3[] i_Vertices, int i_Index)
        {
            return transform.TransformPoint(i_Vertices[i_Index]);
        }

        /// <summary>
        /// The sum of each effector's push away from itself, weighted by its strength at that
        /// distance.
        /// </summary>
        protected Vector3 GetDirection(Vector3 i_WorldPosition, FaceEffector[] i_Effectors)
        {
            Vector3 direction = Vector3.zero;

            foreach (FaceEffector effector in i_Effectors)
            {
                Vector3 away = i_WorldPosition - effector.transform.position;
                direction += away.normalized * effector.GetEffectStrength(away.magnitude);
            }

            return direction;
        }

        protected void SetDirections(Vector3[] i_Directions)
        {
            Filter.mesh.SetUVs(k_DirectionsChannel, new List<Vector3>(i_Directions));
        }

        protected FaceEffector GetOrCreateEffector()
        {
            FaceEffector effector = GetComponentInChildren<FaceEffector>();

            if (effector == null)
            {
                GameObject effectorObject = new GameObject("FaceEffector");
                effectorObject.transform.SetParent(transform, false);
                effector = effectorObject.AddComponent<FaceEffector>();
            }

            return effector;
        }
    }
}
