/*
 * Component holding a mesh attribute and an integer target id.
 */
using UnityEngine;

public class Attribute : MonoBehaviour
{
    public MeshAttribute    m_MeshAttrib;
    public int              targetID;
}
