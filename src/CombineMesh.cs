/*
 * Holds a serialized list of MeshFilter references and has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombineMesh : MonoBehaviour
{
    public List<MeshFilter> meshFilters;
}
