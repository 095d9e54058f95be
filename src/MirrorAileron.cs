/*
 * Makes the other ailerons follow the last aileron in each array, which leads. Starting 0.1
 * seconds in and repeating every 0.01 seconds, each other aileron whose local X angle differs from
 * the lead's by more than 1 degree steps toward it. Element i moves 0.5*(i+1) degrees per step, so
 * ones further along the array move faster. The left and right sides are handled the same way and
 * separately.
 */
using UnityEngine;

public class MirrorAileron : MonoBehaviour 
{
	public GameObject[] leftAilerons;
	public GameObject[] rightAilerons;
	
	private Quaternion leftInitial;
	private Quaternion rightInitial;

	void Start () 
	{
		// The lead aileron is the last element of each array, so each array needs at least one
		// entry.
		leftInitial = leftAilerons[leftAilerons.Length-1].transform.localRotation;
		rightInitial = rightAilerons[rightAilerons.Length-1].transform.localRotation;
		
		InvokeRepeating("updateAilerons", 0.1f, 0.01f);
	}
   
	private void updateAilerons () 
	{
		float modifier = 0.5f;
		
		for(int i = 0; i < leftAilerons.Length-1; i++)
		{
			Vector3 auxLeftMain = leftAilerons[leftAilerons.Length-1].transform.localEulerAngles;
			Vector3 auxLeftSecond = leftAilerons[i].transform.localEulerAngles;
			
			if(Mathf.Abs(auxLeftMain.x-auxLeftSecond.x) > 1f)
			{
				// Angles over 180 are mapped to negative values so the comparison works across
				// 0/360. With the lead at 350 (becomes -10) and element 0 at 5, the lead is
				// smaller, so element 0 moves down to 4.5.
				auxLeftMain.x = auxLeftMain.x > 180 ? auxLeftMain.x-360 : auxLeftMain.x;
				auxLeftSecond.x = auxLeftSecond.x > 180 ? auxLeftSecond.x-360 : auxLeftSecond.x;				
				
				auxLeftSecond.x = auxLeftMain.x > auxLeftSecond.x ? auxLeftSecond.x+modifier*(i+1) : auxLeftSecond.x-modifier*(i+1);
				
				leftAilerons[i].transform.localEulerAngles = auxLeftSecond;
			}
		}
		
		for(int i = 0; i < rightAilerons.Length-1; i++)
		{
			Vector3 auxRightMain = rightAilerons[rightAilerons.Length-1].transform.localEulerAngles;
			Vector3 auxRightSecond = rightAilerons[i].transform.localEulerAngles;
			
			if(Mathf.Abs(auxRightMain.x-auxRightSecond.x) > 1f)
			{
				// Same wrap as the left side: with the lead at 10 and element 1 at 355 (becomes
				// -5), element 1 moves up by 1 to -4.
				auxRightMain.x = auxRightMain.x > 180 ? auxRightMain.x-360 : auxRightMain.x;
				auxRightSecond.x = auxRightSecond.x > 180 ? auxRightSecond.x-360 : auxRightSecond.x;				
				
				auxRightSecond.x = auxRightMain.x > auxRightSecond.x ? auxRightSecond.x+modifier*(i+1) : auxRightSecond.x-modifier*(i+1);
				
				rightAilerons[i].transform.localEulerAngles = auxRightSecond;
			}
		}
	}
}
