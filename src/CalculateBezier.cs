using UnityEngine;

		public class CalculateBezier : MonoBehaviour 
		{
			public float c ;
			public Vector3 q0;
			public Vector3 q1;
			public Transform start;
			public Transform end;
			public Transform handle1;
			public Transform handle2;
		
			// Use this for initialization
			void Start () 
			{
		
			}
		
			// Update is called once per frame
			void Update () 
			{
				// c advances by 0.01 per frame and stops once it reaches the curve's end at 1.
				if(c < 1)
				{
					c += 0.01f; 	
					q1 = CalculateBezierPoint(c, start.position, handle1.position, handle2.position, end.position);
					// Each segment stays visible for 1000 seconds, so the drawn curve accumulates.
					Debug.DrawLine(q0, q1, Color.cyan, 1000);
		
					q0 = q1;
				}
		
			}
			
			// p0 p1 p2 p3 ahora se trata de vectores
			public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) 
			{
				float oneMinusT = 1f - t;
				
				float b0 = oneMinusT * oneMinusT * oneMinusT;
				float b1 = 3f * oneMinusT * oneMinusT * t;
				float b2 = 3f * oneMinusT * t * t;
				float b3 = t * t * t;
				Vector3 _return = b0 * p0;
				
				_return += b1 * p1;
				_return += b2 * p2;
				_return += b3 * p3;

				return _return;
			}
		
	}
