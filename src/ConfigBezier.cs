using UnityEngine;
using System.Collections;

/// <summary>
/// One route of NewApproachingVector, from runwayTakeoff to runwayLanding, built from the runway ends
/// in the scene: the takeoff climb, a Bezier leg, then the final approach.
/// </summary>
public class ConfigBezier : MonoBehaviour {

	public AirportManager.AirportRunways runwayTakeoff;
	public AirportManager.AirportRunways runwayLanding;

	// By AircraftInfo.AircraftType (Light, Medium, Heavy), in metres: ground roll to liftoff, length and
	// gradient of the initial climb, length of the final approach.
	private static readonly float[] liftoffDistance={400f,1500f,2200f};
	private static readonly float[] climbDistance={3000f,5000f,6000f};
	private static readonly float[] climbGradient={0.08f,0.1f,0.08f};
	private static readonly float[] finalDistance={3000f,8000f,10000f};
	private const float glideSlope=3f;
	private const float thresholdCrossingHeight=15f;
	// About three rings (600 m apart) per Bezier segment; the handles are never shorter than a turn.
	private const float bezierSegment=1800f;
	private const float minimumHandle=2000f;

	///<summary>
	///The liftoff point on the takeoff runway, then the end of the initial climb straight ahead
	///</summary>
	public ArrayList getStartPoints(AircraftInfo.AircraftType type) {
		Transform end=AirportManager.FindRunwayEnd(runwayTakeoff);
		int i=(int)type;
		Vector3 liftoff=end.position+end.forward*liftoffDistance[i];
		ArrayList points=new ArrayList();
		points.Add(liftoff);
		points.Add(liftoff+end.forward*climbDistance[i]+Vector3.up*(climbDistance[i]*climbGradient[i]));
		return points;
	}

	///<summary>
	///The final approach fix on the glide slope, then the landing threshold
	///</summary>
	public ArrayList getEndingPoints(AircraftInfo.AircraftType type) {
		Transform end=AirportManager.FindRunwayEnd(runwayLanding);
		float distance=finalDistance[(int)type];
		float height=distance*Mathf.Tan(glideSlope*Mathf.Deg2Rad)+thresholdCrossingHeight;
		ArrayList points=new ArrayList();
		points.Add(end.position-end.forward*distance+Vector3.up*height);
		points.Add(end.position+Vector3.up*thresholdCrossingHeight);
		return points;
	}

	///<summary>
	///The whole route: start points, the Bezier leg from the last one to the first ending point
	///(leaving along the climb, arriving along the approach), then the ending points
	///</summary>
	public ArrayList calculateBezier(AircraftInfo.AircraftType type) {
		ArrayList points=getStartPoints(type);
		ArrayList ending=getEndingPoints(type);

		Vector3 p0=(Vector3)points[points.Count-1];
		Vector3 p3=(Vector3)ending[0];
		Vector3 departure=(p0-(Vector3)points[points.Count-2]).normalized;
		Vector3 arrival=((Vector3)ending[1]-p3).normalized;
		float handle=Mathf.Max(Vector3.Distance(p0,p3)/3f,minimumHandle);
		Vector3 p1=p0+departure*handle;
		Vector3 p2=p3-arrival*handle;

		// Length between the chord and the control polygon.
		float length=(Vector3.Distance(p0,p3)+Vector3.Distance(p0,p1)+Vector3.Distance(p1,p2)+Vector3.Distance(p2,p3))/2f;
		int segments=Mathf.Max(2,Mathf.RoundToInt(length/bezierSegment));
		for(int k=1;k<segments;k++) {
			points.Add(CalculateBezier.CalculateBezierPoint((float)k/segments,p0,p1,p2,p3));
		}
		points.AddRange(ending);
		return points;
	}
}
