/*
 * Steps the minimap terrain's scale: x changes by increment and y by increment divided by the x/y
 * ratio recorded in init, so that ratio is kept. updateScale is then called on the waypoint's
 * KeepScale. multiplier stays 0 until init runs, so init must come before any onBegan.
 */
using UnityEngine;

public class ZoomButtons : MonoBehaviour
{
    public GameObject terrain;
    public float increment;
    public KeepScale waypoint;

    private float multiplier;

    public void init()
    {
        multiplier = terrain.transform.localScale.x / terrain.transform.localScale.y;
        onBegan();
    }

    public void onBegan()
    {
        // The x scale is kept above 1 and below 6; steps that would reach those bounds are ignored.
        if (terrain.transform.localScale.x + increment <= 1 && increment < 0)
        {
            return;
        }
        else if (terrain.transform.localScale.x + increment >= 6 && increment > 0)
        {
            return;
        }

        // Example: with a scale of (4, 2), multiplier is 2, so an increment of 0.5 gives (4.5,
        // 2.25).
        terrain.transform.localScale = new Vector3(terrain.transform.localScale.x + increment, terrain.transform.localScale.y + (increment / multiplier), terrain.transform.localScale.z);
        waypoint.updateScale();
    }
}
