/*
 * Swings the object between its start position plus PointA and its start position minus PointB.
 * PingPong(Time.time, Speed)/Speed runs from 0 to 1 and back, each leg taking Speed seconds.
 */
using UnityEngine;

public class Lerper : MonoBehaviour
{
    public Vector3 PointA, PointB;
    public float Speed = 1;

    private Vector3 m_OrginalLocalPosition;

	  void Start ()
    {
	      m_OrginalLocalPosition = transform.localPosition;
	  }
	
	  void Update ()
    {
	      transform.localPosition = Vector3.Lerp(m_OrginalLocalPosition + PointA, 
                                             m_OrginalLocalPosition - PointB, 
                                             Mathf.PingPong(Time.time, Speed) / Speed);
	  }
}
