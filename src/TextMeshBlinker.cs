/*
 * Toggles the object's MeshRenderer every interval seconds, first after one interval.
 */
using UnityEngine;

[AddComponentMenu("TextMesh/BlinkTextMesh")]
public class TextMeshBlinker : MonoBehaviour
{
    public float interval;
    MeshRenderer meshRenderer;
    // Use this for initialization
    void Start()
    {
        meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
        InvokeRepeating("blink", interval, interval);
    }

    void blink()
    {
        meshRenderer.enabled = !meshRenderer.enabled;
    }
}
