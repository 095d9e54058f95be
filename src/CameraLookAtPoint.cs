/*
 * Turns this object to face a target every frame, first finding one: the first NPCController when
 * fromPlane is false, otherwise the object named "Pivot Camera 11". The search repeats each frame
 * until found; rotation starts on the following frame.
 */
using UnityEngine;

public class CameraLookAtPoint : MonoBehaviour {
    public Transform target;
    public bool fromPlane = true;
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if (target == null)
        {
            if (!fromPlane)
            {
                NPCController npc = FindObjectOfType<NPCController>();
                if (npc != null)
                {
                    target = npc.transform;
                }
            }
            else
            {
                target = GameObject.Find("Pivot Camera 11").transform;

            }

        }
        else
        {
            transform.LookAt(target.transform);
        }
	}
}
