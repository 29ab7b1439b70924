/*
 * Stores a lightmap index as an inspector-editable integer on a component.
 */
using UnityEngine;

public class LightmapBase : MonoBehaviour
{
    public int lightmapId;
}
