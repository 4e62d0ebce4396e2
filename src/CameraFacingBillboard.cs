/*
 * Every frame, aligns this object's forward and up axes with the main camera's, so it faces the
 * viewer.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
public Camera m_Camera;
void Start()
{
    m_Camera = Camera.main;
}

void Update()
{
    transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
        m_Camera.transform.rotation * Vector3.up);
}

}
