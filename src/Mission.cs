using System;
using System.Collections;
using UnityEngine;

///<summary>
///A mission as MissionCreator.loadMission reads it from Resources/Mission/<aircraft>/Mission_NN.txt
///</summary>
public class Mission {
	public string textMission;
	public string missionType;
	public string hour;
	public string aeroportoInicial;
	public string aeroportoFinal;
	public string variavelEvento;
	public ArrayList waypoints;
	public string angle;
	public string aircraft;

	// The world's origin is Paris' point zero; x points east and z north, one unit a metre.
	private const double ORIGIN_LATITUDE=48.85341;
	private const double ORIGIN_LONGITUDE=2.34880;
	private const double EARTH_RADIUS=6371000;

	public void imprimir() {
		Debug.Log("Mission "+aircraft+": "+textMission+" | type="+missionType+" hour="+hour+" from="+aeroportoInicial+" to="+aeroportoFinal+" event="+variavelEvento+" waypoints="+waypoints.Count+" angle="+angle);
	}

	///<summary>
	///Converte latitude e longitude (graus) no ponto do mundo; y fica 0
	///</summary>
	public static void GetRealWorldPoint(out Vector3 point, float latitude, float longitude) {
		double metresPerDegree=EARTH_RADIUS*Math.PI/180;
		double x=(longitude-ORIGIN_LONGITUDE)*metresPerDegree*Math.Cos(ORIGIN_LATITUDE*Math.PI/180);
		double z=(latitude-ORIGIN_LATITUDE)*metresPerDegree;
		point=new Vector3((float)x,0,(float)z);
	}
}

public class MissionWaypoint {
	public Vector3 position;
}
