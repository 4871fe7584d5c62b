/*
 * Breaks a mesh object into one new object per triangle, each holding a three-vertex copy of that
 * triangle and placed under the object's parent with its local transform, so the pieces sit where
 * it was. The source object is left as it is, and with no mesh nothing is made.
 */
using UnityEngine;

namespace MeshManipulation
{
    public static class ExplodeHelper
    {
        /// <summary>
        /// Makes one object per triangle of the object's mesh, in the object's place, with the
        /// settings' materials, and a collider and a rigidbody when the settings ask for them.
        /// </summary>
        public static void Explode(GameObject i_GameObject, ExplodeSettings i_Settings)
        {
            MeshFilter filter = i_GameObject.GetComponent<MeshFilter>();
            SkinnedMeshRenderer skinnedMeshRenderer = i_GameObject.GetComponent<SkinnedMeshRenderer>();
            // A MeshFilter wins over a SkinnedMeshRenderer, and a skinned mesh is read unposed,
            // not as currently deformed.
            Mesh mesh = filter != null ? filter.sharedMesh : skinnedMeshRenderer != null ? skinnedMeshRenderer.sharedMesh : null;

            if (mesh == null)
            {
                return;
            }

            Vector3[] vertices = mesh.vertices;
            int[] triangles = mesh.triangles;
            Transform source = i_GameObject.transform;

            // The i + 2 bound drops a trailing partial triple: 7 indices give pieces 0 and 1 only.
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3[] pieceVertices = { vertices[triangles[i]], vertices[triangles[i + 1]], vertices[triangles[i + 2]] };
                GameObject piece = new GameObject(string.Format("{0} Piece {1}", i_GameObject.name, i / 3));
                // Local placement under the same parent puts each piece over the source, so its
                // local-space vertices line up with where the triangle was.
                piece.transform.SetParent(source.parent, false);
                piece.transform.localPosition = source.localPosition;
                piece.transform.localRotation = source.localRotation;
                piece.transform.localScale = source.localScale;

                piece.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = pieceVertices, triangles = new[] { 0, 1, 2 } };
                piece.AddComponent<MeshRenderer>().sharedMaterials = i_Settings.Materials;

                if (i_Settings.AddCollider)
                {
                    piece.AddComponent<BoxCollider>();
                }

                if (i_Settings.AddRigidbody)
                {
                    piece.AddComponent<Rigidbody>();
                }
            }
        }
    }
}
