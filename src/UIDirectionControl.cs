/*
 * Keeps a child object's world rotation fixed at its parent's starting local rotation, so it does
 * not spin along with the parent.
 */
using UnityEngine;

public class UIDirectionControl : MonoBehaviour 
{
    public bool m_UseRelativeRotation = true;


    private Quaternion m_RelativeRotation;
    

    private void Start()
    {
        // Captured once; later parent rotation changes do not update it.
        m_RelativeRotation = transform.parent.localRotation;
    }

    private void Update()
    {
        if (m_UseRelativeRotation)
            transform.rotation = m_RelativeRotation;
    }

}
