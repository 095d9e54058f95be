/*
 * Draws a red, 50-unit-wide trail of an Aircraft's path. Start adds the LineRenderer and polls
 * every 0.1 seconds for the aircraft. Once it is found, polling stops, and every second the
 * current position is appended and the whole line is rebuilt from all stored points.
 */
using UnityEngine;
using System.Collections;

public class CurveMaker : MonoBehaviour {
    private LineRenderer lineRenderer;
    private Aircraft aircraft;
    private ArrayList lstPontos = new ArrayList();
	// Use this for initialization
	void Start () {
        lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
        lineRenderer.material.color = Color.red;
        lineRenderer.SetColors(Color.red, Color.red);
        lineRenderer.SetWidth(50f, 50f);
        lstPontos = new ArrayList();

        InvokeRepeating("findAircraft", 0.1f, 0.1f);

	}

    void findAircraft()
    {
        if (aircraft == null)
        {
            aircraft = FindObjectOfType<Aircraft>();
            lstPontos.Add(aircraft.transform.position);
            InvokeRepeating("MakeLineRenderCurve", 1f, 1f);
            CancelInvoke("findAircraft");
        }
    }

    void MakeLineRenderCurve()
    {
        // The list only grows, one point per second, and every stored point is re-sent each time.
        lstPontos.Add(aircraft.transform.position);
        lineRenderer.SetVertexCount(lstPontos.Count);
        for (int i = 0; i < lstPontos.Count; i++)
        {
            Vector3 p = (Vector3)lstPontos[i];
            lineRenderer.SetPosition(i, p);
        }
    }
}
