using UnityEngine;

  
 /// <summary>
 /// Spins the object around each enabled axis at speed degrees per second.
 /// </summary>
 public class RotateSimple : MonoBehaviour {

     public bool x = true, y = false, z = false;
 
     public float speed = 100;
 
     // Use this for initialization
     void Start () {
     
    }
 
     
    // Update is called once per frame
    void Update () {
         
			transform.Rotate( new Vector3 ( x ? 1 : 0, y ? 1 : 0, z ? 1: 0 ) * Time.deltaTime* speed);
 
     }
 
 }
