/*
 * Each LateUpdate, turns the player pin to the aircraft's z angle and draws a red three-point line
 * from the player pin to the waypoint pin. Until an object tagged Player exists, each frame
 * searches for it instead.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
    public GameObject mask;
    public GameObject terrain;
    public GameObject playerPin;
    public GameObject waypointPin;
    public Vector2 offset;
    
    private GameObject airplane;

    private float px;
    private float py;

    void Start()
    {
        mask.SetActive(true);
    }

    private LineRenderer lineRenderer;

    private void LateUpdate()
    {
        if (airplane != null)
        {
            playerPin.transform.localRotation = Quaternion.Euler(0, 0, airplane.transform.localEulerAngles.z);

            // The first point takes the waypoint's z so the line lies at the waypoint's depth.
            // Points 1 and 2 are identical, so the last segment has zero length.
            lineRenderer.SetPosition(0, new Vector3(playerPin.transform.position.x, playerPin.transform.position.y, waypointPin.transform.position.z));
            lineRenderer.SetPosition(1, waypointPin.transform.position);
            lineRenderer.SetPosition(2, waypointPin.transform.position);
        }
        else
        {
            airplane = GameObject.FindGameObjectWithTag("Player");
            
            // The line is created in the same pass that first searches, so it always exists before
            // the drawing branch runs.
            if(lineRenderer == null)
            {
                lineRenderer = this.gameObject.AddComponent<LineRenderer>();
                lineRenderer.material = new Material(Shader.Find("Diffuse"));
                lineRenderer.material.color = Color.red;
                lineRenderer.SetColors(Color.red, Color.red);
                lineRenderer.SetWidth(0.1125f, 0.1125f);
                lineRenderer.SetVertexCount(3);
            }
        }
    }
}
