/*
 * Static batching of the meshes under this object, done once at Start.
 */
using UnityEngine;
 
public class MeshCombiner : MonoBehaviour
{
    void Start ()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
