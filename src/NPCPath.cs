/*
 * Collects child waypoints named WayPoint_1, WayPoint_2 and so on, in order, at start and also in
 * the editor. While the object is selected, destroyed waypoints are dropped and an empty list is
 * rebuilt.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class NPCPath : MonoBehaviour 
{
    public bool loopPath = false;
    public Color color = Color.blue;
    public ArrayList arrayOfWayPoint = new ArrayList();

    private void SetPath()
    {
        arrayOfWayPoint.Clear();

        // Only numbers from 1 up to childCount are tried, so a gap in the numbering just skips
        // that index.
        for(int i=0; i<transform.childCount; i++)
        {
            Transform wayPointTransform = transform.FindChild("WayPoint_" + (i + 1));
            if (wayPointTransform != null)
            {
                arrayOfWayPoint.Add(wayPointTransform.GetComponent<WayPoint>());
            }            
        }
    }

    // Use this for initialization
    void Start () {
        SetPath();
	}

    void OnDrawGizmosSelected()
    {
        if (arrayOfWayPoint.Count > 0)
        {
            for (int i = 0; i < arrayOfWayPoint.Count; i++)
            {
                if ((WayPoint)arrayOfWayPoint[i] == null)
                {
                    // Decrementing i makes the loop re-check the element that shifted into this
                    // slot.
                    arrayOfWayPoint.RemoveAt(i);
                    i--;
                }
            }            
        }
        else
        {
            SetPath();
        }
    }
}
