/*
 * Components that, when triggered, pass their GameObject and ExplodeSettings to
 * ExplodeHelper.Explode and then destroy the GameObject. MeshExplode exposes Explode to callers.
 * TimedMeshExplode calls it once at a set time, and SkinnedMeshExplode calls it when E is pressed.
 * In Start, each component fills a missing renderer or filter reference and an empty material list
 * from its own components, so Settings should be set before Start runs.
 */
using System;
using UnityEngine;

namespace MeshManipulation {
    [Serializable]
    public class ExplodeSettings {
        public Material[] Materials;
        public bool AddCollider;
        public bool AddRigidbody;
    }

    [ExecuteInEditMode]
    public class MeshExplode : MonoBehaviour {
        public MeshFilter Filter;
        public ExplodeSettings Settings = new ExplodeSettings();

        private void Start() {
            if (Filter == null) {
                Filter = GetComponent<MeshFilter>();
            }

                // If specific materials are already set, then use them
            if (Settings.Materials == null || Settings.Materials.Length == 0) {
                var r = GetComponent<MeshRenderer>();
                if (r != null) {
                    Settings.Materials = r.materials;
                } 
            }
        }

        public void Explode() {
            if (Filter == null) {
                Debug.LogWarning("MeshExplode: Filter is null");
                return;
            }

            ExplodeHelper.Explode(gameObject, Settings);
            // Destroy runs after the helper call, so the helper still works on the intact
            // GameObject. Unity removes the object at the end of the frame.
            Destroy(gameObject);
        }
    }
    
    
    public class SkinnedMeshExplode : MonoBehaviour {
        public SkinnedMeshRenderer MeshRenderer;
        public ExplodeSettings Settings = new ExplodeSettings();
        private void Start() {
            if (MeshRenderer == null) {
                MeshRenderer = GetComponent<SkinnedMeshRenderer>();
            }
            // If specific materials are already set, then use them
            if (Settings.Materials == null || Settings.Materials.Length == 0) {
                var r = GetComponent<SkinnedMeshRenderer>();
                if (r != null) {
                    Settings.Materials = r.materials;
                } 
            }
        }

        private void Update() {
            if (Input.GetKeyDown(KeyCode.E)) {
                Explode();
            }
        }

        public void Explode() {
            if (MeshRenderer == null) {
                Debug.LogWarning("MeshExplode: SkinnedMeshRenderer is null");
                return;
            }
            ExplodeHelper.Explode(gameObject, Settings);
            Destroy(gameObject);
        }
    }
    
    public class TimedMeshExplode : MeshExplode {
        // if negative then no explode
        public float Delay = 1.0f;
        
        // Update is called once per frame
        void Update()
        {
            // Delay is compared with Time.time, the seconds since play started, so it works as an
            // absolute time. With 1.0, the explosion fires on the first frame after one second of
            // play, and setting Delay to -1 stops any repeat.
            if (Delay >= 0 && Delay < Time.time) {
                Explode();
                Delay = -1;
            }
        }
    }
    
}
