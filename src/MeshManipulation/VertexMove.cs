/*
 * Drives per-vertex and per-face mesh work from nearby effector objects. FaceEffector maps a
 * distance to a strength through a curve. FaceMoveHelper gives each triangle corner its own vertex
 * before any face work. VertexMove computes one direction per mesh vertex from its effectors every
 * frame and passes them to SetDirections. VertexMove's helper derives directly from MeshHelper, so
 * FaceMoveHelper's conversion is not on its path.
 */
using UnityEngine;

namespace MeshManipulation {
    public class FaceEffector : MonoBehaviour {
        public AnimationCurve EffectedCurve = AnimationCurve.Linear(0, 1f, 1.0f, 0);

        private void OnDrawGizmosSelected() {
            var orgColor = Gizmos.color;
            Gizmos.color = new Color(0, 0, 1f, 0.2f);
            // The gizmo radius is the time of the curve's last key, which is the distance where
            // the curve ends. The default curve ends at 1.
            Gizmos.DrawSphere(transform.position, EffectedCurve.keys[EffectedCurve.keys.Length - 1].time);
            Gizmos.color = orgColor;
        }

        public float GetEffectStrength(float distance) {
            return EffectedCurve.Evaluate(distance);
        }
    }

    public abstract class FaceMoveHelper : MeshHelper{
        protected override void InitialSetup() {
            base.InitialSetup();
            if (Filter != null && Filter.sharedMesh != null) {
                // A mesh where each triangle corner owns a vertex has vertexCount equal to the
                // index count. Otherwise the shared-vertex mesh is replaced with ConvertMesh's
                // result.
                if (Filter.sharedMesh.vertexCount != Filter.sharedMesh.triangles.Length) {
                    if (Application.isPlaying || RunInEditor) {
                        Filter.mesh = ConvertMesh(Filter.sharedMesh);
                    }
                }
            }
        }
        protected Vector3 GetFaceCenterPosition(Vector3[] verts, int index, int length) {
            var v = verts[index];
            for (var l = 1; l < length; l++) {
                var delta = verts[index+l]-v;
                // Running mean: each step moves v by 1/(l+1) of the gap to the next vertex, so
                // vertices 0, 3, 6 give 1.5 and then 3.
                v += delta * (1 / (l + 1f));
            }
            return v;
        }
        
    }

    [ExecuteInEditMode]
    public class VertexMove : VertexMoveHelper {
        public FaceEffector[] EffectorList;

        private void Start() {
            InitialSetup();
            if (!ShouldRunUpdate()) {
                return;
            }
            
            CalculateVertexDirections();
        }

        private void Update() {
            if (!ShouldRunUpdate()) {
                return;
            }
            CalculateVertexDirections();
        }

        protected override void InitialSetup() {
            base.InitialSetup();
            if (EffectorList == null || EffectorList.Length == 0) {
                EffectorList = new[]{GetOrCreateEffector()};
            }
        }

        private void CalculateVertexDirections() {
            Vector3[] verts;
            int[] triangles;
            if (!GetMeshData(out verts, out triangles)) {
                return;
            }

            // Apply dir influenced by the effector
            var newDirections = new Vector3[verts.Length];

            for (int i = 0; i < verts.Length; i++) {
                var worldPos = GetVertexPosition(verts, i);

                var dir = GetDirection(worldPos, EffectorList);
                
                newDirections[i] = dir;

            }
            SetDirections(newDirections);
        }
    }

    public abstract class VertexMoveHelper : MeshHelper {
        
    }


}
