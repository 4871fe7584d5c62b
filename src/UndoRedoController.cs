/*
 * Records the local position, rotation and scale of this object and its listed children every
 * frame after an input signal, and replays them in reverse when U is pressed. RecordObject is a
 * snapshot of one transform, and Record keeps a list with the newest snapshot first. Recording
 * starts on SignalProvider.OnInputReceived and repeats every Update until a rewind begins. A
 * rewind restores one snapshot per frame from the front; when the list is empty, physics is turned
 * back on and activity stops.
 */
using System.Collections.Generic;
using UnityEngine;

public struct RecordObject
{
    public Transform Transform;
    public Vector3 Position;
    public Quaternion Rotation;
    public Vector3 Scale;

    public RecordObject(Transform i_Transform, Vector3 i_Position, Quaternion i_Rotation, Vector3 i_Scale)
    {
        Transform = i_Transform;
        Position = i_Position;
        Rotation = i_Rotation;
        Scale = i_Scale;
    }
}
public class Record : MonoBehaviour
{
    public Transform[] childs;
    private bool isRewind = false;
    private bool isActive;
    /// <summary>
    /// Each record() call inserts the children and then this object at index 0; with two children
    /// one call leaves [self, child2, child1]. The list grows by childs.Length + 1 entries per
    /// frame while recording and has no cap.
    /// </summary>
    public List<RecordObject> RecordedTransforms = new List<RecordObject>();

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable means a disabled object does not
        // start recording.
        SignalProvider.OnInputReceived += OnInputReceived;
    }

    private void OnDisable()
    {
        SignalProvider.OnInputReceived -= OnInputReceived;
    }

    private void OnInputReceived(Enums.eDirection i_CubeDirection)
    {
        // New input cancels a rewind in progress and restarts recording.
        isRewind = false;
        isActive = true;

        record();
    }

    void record()
    {
        foreach (var item in childs)
        {
            RecordedTransforms.Insert(0,
                new RecordObject(item, item.localPosition, item.localRotation, item.localScale));
        }

        RecordedTransforms.Insert(0, new RecordObject(transform, transform.localPosition, transform.localRotation,
            transform.localScale));
    }

    void Update()
    {
        if (isActive)
        {
            if (!isRewind)
                record();
            else
            {
                if (RecordedTransforms.Count > 0)
                {
                    // One snapshot is restored per frame, so rewinding N recorded frames with two
                    // children takes 3N frames.
                    Transform t = RecordedTransforms[0].Transform;
                    if (t.GetComponent<Rigidbody>() != null)
                    {
                        // Physics is turned off so the restored pose is not undone by the
                        // simulation, and turned back on once the rewind is done.
                        t.GetComponent<Rigidbody>().useGravity = false;
                        t.GetComponent<Rigidbody>().isKinematic = true;
                    }
                    
                    Debug.LogError("REWINDING... " + t.name);

                    t.localPosition = RecordedTransforms[0].Position;
                    t.localRotation = RecordedTransforms[0].Rotation;
                    t.localScale = RecordedTransforms[0].Scale;

                    RecordedTransforms.RemoveAt(0);
                }
                else
                {
                    // When the list is empty, physics resumes and recording stops until the next
                    // input arrives.
                    foreach (var body in GetComponentsInChildren<Rigidbody>())
                    {
                        body.useGravity = true;
                        body.isKinematic = false;
                    }
                    RecordedTransforms.Clear();
                    isActive = false;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            Debug.LogError(RecordedTransforms.Count);
            // If the list is already empty, the next frame just re-enables physics and stops.
            isRewind = true;
            isActive = true;
        }
    }
}
