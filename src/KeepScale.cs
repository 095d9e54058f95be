/*
 * Sets local x and y scale to 1/(parent scale × size), cancelling the parent's scaling: a parent
 * scale of 2 with size 10 gives 0.05.
 */
using UnityEngine;

public class KeepScale : MonoBehaviour
{
    public float size = 10;

    public void updateScale()
    {
        transform.localScale = new Vector3(
            1f / transform.parent.localScale.x / size,
            1f / transform.parent.localScale.y / size,
            transform.localScale.z
        );
    }
}
