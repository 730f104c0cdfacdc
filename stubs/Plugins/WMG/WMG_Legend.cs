// Stand-in for the graph widget kit (WMG): the legend of a graph.
using UnityEngine;

public class WMG_Legend : MonoBehaviour
{
}
