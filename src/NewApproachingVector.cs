/*
 * Builds a guide route of rings for a flight mission and keeps a window of rings near the
 * aircraft. createWaypoints gathers the aircraft, mission creator, child ConfigBezier
 * configurations and aircraft info, then after half a second runs one search chosen by mission
 * type. Each search takes the first configuration whose runways match the airport's, fills the
 * static lstGPSPoints and calls createPositionings, which samples the route every 600 units into
 * the static lstPositions. updateWaypointVisible then runs every 0.1 seconds and moves the 15
 * pooled rings made in Start onto the positionings nearest the aircraft.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class NewApproachingVector : MonoBehaviour
{
    public static bool GPSPointsReady;
    #region TYPES
    public enum MissionType
    {
        Normal = 0,
        Landing = 1,
        Takeoff = 2,
        Emergency = 3,
        Waypoint = 4,
        NotSet = 5
    }
    #endregion

    #region PROPERTIES
    private Aircraft aircraft;
    private MissionCreator mCreator;
    private AircraftInfo info;
    private ConfigBezier[] lstConfig;
    public GameObject wayPointPrefab;
    public GameObject ring;
    public static Positioning[] lstPositions;
    private GameObject[] lstWaypoints = new GameObject[15];
    /// <summary>
    /// Count of positionings from the last createPositionings; it equals lstPositions.Length and
    /// bounds the nearest search.
    /// </summary>
    private int indCreation;
    private int ctdUtil;
    private int visibleIndice;
    private LineRenderer lineRenderer;

    public bool debug = false;
    private MissionType missionType;
    #endregion

    #region UNITY
    private void Start()
    {
        GPSPointsReady = false;
        // The static flag and point list are reset on each start, since static values outlive the
        // scene.
        lstGPSPoints = new ArrayList();
        missionType = MissionType.NotSet;
        for (int i = 0; i < lstWaypoints.Length; i++)
        {
            // Pooled rings wait 1000 units below the origin until the route places them.
            lstWaypoints [i] = (GameObject)Instantiate(wayPointPrefab, new Vector3(0, -1000, 0), Quaternion.identity);
            lstWaypoints [i].name = "W " + i;
        }
    }
    #endregion
    #region MAIN LOGIC

    public static ArrayList lstGPSPoints = null;


    /// <summary>
    /// Procura os pontos correspondentes aos indicados na cena
    /// </summary>
    private void searchPointsTakeOffandLanding()
    {
        int indice = -1;
        // Runways are compared by their text; the first configuration matching both runways wins,
        // and later duplicates are ignored.
        for (int i = 0; i < lstConfig.Length; i++)
        {
            if (mCreator.airportManager.runwayTakeoff.ToString() == lstConfig[i].runwayTakeoff.ToString() && mCreator.airportManager.runwayLanding.ToString() == lstConfig[i].runwayLanding.ToString())
            {
                indice = i;
                break;
            }
        }
        if (indice>=0)
        {
            lstGPSPoints = lstConfig[indice].calculateBezier(info.aircraftType);
            createPositionings();
            InvokeRepeating("updateWaypointVisible",0.1f, 0.1f);
        }

    }

    private void searchPointsOnlyTakeoff()
    {
        int indice = -1;
        for (int i = 0; i < lstConfig.Length; i++)
        {
            if (mCreator.airportManager.runwayTakeoff.ToString() == lstConfig[i].runwayTakeoff.ToString())
            {
                indice = i;
                break;
            }
        }
        
        if (indice >= 0)
        {
            // The first two start points give the climb direction, so the list must hold at least
            // two.
            lstGPSPoints = lstConfig[indice].getStartPoints(info.aircraftType);
            Vector3 primeiro = (Vector3)lstGPSPoints[0];
            Vector3 segundo = (Vector3)lstGPSPoints[1];
            GameObject goalRing = (GameObject)Instantiate(ring, Vector3.zero, Quaternion.identity);
            goalRing.transform.position = primeiro;
            goalRing.transform.LookAt(segundo);

            int ctd = 0;
            // Parsed with the invariant culture, so a decimal point, not a comma, is expected;
            // non-numeric text makes float.Parse throw.
            float target = float.Parse(MissionCreator.mission.variavelEvento, CultureInfo.InvariantCulture);
            // Steps 100 units at a time until the altitude reaches the target, capped at 1000
            // steps. The cap also ends the loop if the first two points are level and the altitude
            // never rises. Example: climbing 10 per step from 0 to a target of 150 stops after 15
            // steps.
            while (AltimeterScript.getAltitudeByUnityY(goalRing.transform.position.y) < target)
            {
                goalRing.transform.position += goalRing.transform.forward * 100f;
                ctd++;
                if (ctd == 1000)
                {
                    break;
                }
            }
            // One more step leaves the ring 100 units past where the target was reached.
            goalRing.transform.position += goalRing.transform.forward * 100f;
            Debug.Log(ctd + " - " + target + " Goal: " + AltimeterScript.getAltitudeByUnityY(goalRing.transform.position.y) + " " + goalRing.transform.position.y);

            // The ring becomes the final route point, so the route ends at it.
            lstGPSPoints.Add(goalRing.transform.position);
            // Spins the ring one full turn about its local y axis every 10 seconds, endlessly.
            iTween.RotateBy(goalRing, iTween.Hash("y", 1f, "loopType", iTween.LoopType.loop, "easeType", iTween.EaseType.linear, "time", 10f, "isLocal", true));

            createPositionings();
            InvokeRepeating("updateWaypointVisible", 0.1f, 0.1f);

        }
    }

    private void searchPointsOnlyLanding()
    {
        int indice = -1;
        for (int i = 0; i < lstConfig.Length; i++)
        {
            if (mCreator.airportManager.runwayLanding.ToString() == lstConfig[i].runwayLanding.ToString())
            {
                indice = i;
                break;
            }
        }
        
        if (indice >= 0)
        {
            lstGPSPoints = lstConfig[indice].getEndingPoints(info.aircraftType);
            Vector3 primeiro = (Vector3)lstGPSPoints[0];
            Vector3 segundo = (Vector3)lstGPSPoints[1];

            // Only the first two ending points are kept; the route is rebuilt to start 1000 units
            // ahead of the aircraft's nose and then run through them.
            lstGPSPoints = new ArrayList();
            lstGPSPoints.Add(aircraft.transform.position + aircraft.transform.forward * 1000f);
            lstGPSPoints.Add(primeiro);
            lstGPSPoints.Add(segundo);

            createPositionings();
            InvokeRepeating("updateWaypointVisible",0.1f, 0.1f);
        } else
        {
            Debug.Log("Indice é menor que zero");
        }
    }
    public void createWaypoints(MissionType type)
    {
        // Only the first type set sticks; later calls ignore their argument unless the type is
        // still NotSet.
        if (missionType == MissionType.NotSet)
        {
            missionType = type;
        }
        
        aircraft = FindObjectOfType<Aircraft>();
        mCreator = FindObjectOfType<MissionCreator>();
        lstConfig = gameObject.GetComponentsInChildren<ConfigBezier>();
        info = aircraft == null ? null : aircraft.GetComponentInChildren<AircraftInfo>();
        // GetComponentsInChildren gives an empty array, not null, when there are no
        // configurations, so that case passes here and later finds no match.
        if (aircraft == null || mCreator == null || lstConfig == null || info == null)
        {
            Debug.Log("aircraft: " + aircraft + " mCreator:" + mCreator + " lstConfig:" + lstConfig + " info:" + info);
            Debug.Log("Impossivel criar waypoints porque alguém que nao devia está nulo");
            
            return;
        }

        // Normal and Emergency share the combined search; Waypoint and NotSet schedule nothing.
        switch (missionType)
        {
            case MissionType.Normal:
            case MissionType.Emergency:
                Invoke("searchPointsTakeOffandLanding", 0.5f);
                break;
            
            case MissionType.Takeoff:
                Invoke("searchPointsOnlyTakeoff", 0.5f);
                break;

            case MissionType.Landing:
                Invoke("searchPointsOnlyLanding", 0.5f);
                break;

            case MissionType.Waypoint:
                
                break;
        }
    }

    private void createPositionings()
    {
        float walk = 600f;
        // A rebuild numbers its positionings from 0 again, to match the new lstPositions.
        indCreation = 0;

        GameObject walker = new GameObject("WaypointHelper");
        GameObject lineObject = new GameObject("Waypoits");
      

        LineRenderer lineRenderer = lineObject.AddComponent <LineRenderer> ();
        lineRenderer.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
        lineRenderer.material.color = Color.red;
        lineRenderer.SetWidth(20f, 20f);
        lineRenderer.useWorldSpace = false;
        // All 500 vertices start at the route's last point, so unused ones collapse onto the end.
        lineRenderer.SetVertexCount (500);
        for (int i = 0; i < 500; i++)
        {
            Vector3 p = (Vector3)lstGPSPoints [lstGPSPoints.Count - 1];
            lineRenderer.SetPosition(i, p);
        }

        ArrayList lstAux = new ArrayList ();
        // Each segment is walked in 600-unit steps, recording the walker's pose, facing the
        // segment's end, before each step. Example: a 1500-unit segment gives positionings at 0
        // and 600, and its last 900 units get none. A segment under 600 gives none, and the next
        // segment restarts at its own first point.
        for (int i = 0; i < lstGPSPoints.Count - 1; i++)
        {
            Vector3 p = (Vector3)lstGPSPoints [i];
            Vector3 next = (Vector3)lstGPSPoints [i + 1];
            walker.transform.position = p;
            walker.transform.LookAt(next);

            float dist = Vector3.Distance(p, next);
            int ctd = (int)(dist / walk);
            for (int j = 0; j < ctd; j++)
            {
                Positioning positioning = new Positioning();
                positioning.pos = walker.transform.position;
                positioning.rot = walker.transform.rotation;
                positioning.indice = indCreation;
                positioning.state = 0;
                
                lstAux.Add(positioning);
                walker.transform.transform.position = walker.transform.position + walker.transform.forward * walk;
                
                // Each vertex holds the pose after the step, 600 units past its positioning.
                lineRenderer.SetPosition (indCreation, walker.transform.position);

                indCreation++;
            }
        }
        // The route line shows only when debug is set.
        lineRenderer.enabled = debug;
        Destroy(walker);

        lstPositions = new Positioning[lstAux.Count];
        for (int i = 0; i < lstAux.Count; i++)
        {
            lstPositions [i] = (Positioning)lstAux[i];
        }
    }


    #endregion

    #region UTIL
    private void updateWaypointVisible()
    {
        if (aircraft == null)
        {
            return;
        }
        ctdUtil++;

        // The nearest search runs on every second call, about every 0.2 seconds; ring placement
        // below runs on every call.
        if (ctdUtil %2 == 0)
        {
            // Positions 99999 or more units away are never chosen; if all are that far,
            // visibleIndice keeps its old value.
            float distmenor = 99999f;
            for (int i = 0; i < indCreation; i++)
            {
                Positioning pt = lstPositions[i];
                float dist = Vector3.Distance(aircraft.transform.position, pt.pos);
                if (dist < distmenor)
                {
                    distmenor = dist;
                    visibleIndice = i;
                    // Every running best is marked, not only the final nearest; distances 500,
                    // 300, 800, 100 mark indices 0, 1 and 3, which turn green below.
                    pt.state = 1;
                }
            }
        }
		// Clamps the window so its 15 rings stay inside the route. Example: with indCreation 40
		// and the nearest index 30, the start becomes 25.
		visibleIndice = visibleIndice + lstWaypoints.Length >= indCreation ?  indCreation - lstWaypoints.Length : visibleIndice;
		// With fewer than 15 positionings the clamp above goes negative, so the start is raised to
		// 0.
		visibleIndice = visibleIndice <= 0 ? 0 : visibleIndice;

        for (int i = 0; i < lstWaypoints.Length; i++)
        {
            int indexVisible = visibleIndice + i;
            // Rings past the route's end are not moved and keep their last place.
            if (indexVisible < lstPositions.Length)
            {
                Positioning pt = lstPositions[indexVisible];
                if (pt != null)
                {
                    lstWaypoints[i].transform.position = pt.pos;
                    lstWaypoints[i].transform.rotation = pt.rot;
                    lstWaypoints [i].renderer.material.color = pt.state == 0 ? Color.blue : Color.green;
                } else
                {
                    lstWaypoints[i].transform.position = new Vector3(0, -1000, 0);
                }
                lstWaypoints[i].renderer.enabled = true;
            }
        }
    }
    #endregion

}
