using UnityEngine;

public class FreezePosition : MonoBehaviour
{
    private Vector3 m_OrginalPosition;
    // Start is called before the first frame update
    private void Start()
    {
        m_OrginalPosition = transform.position;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        // LateUpdate runs after Update, so movement made this frame is undone before rendering.
        transform.position = m_OrginalPosition;
    }
}
