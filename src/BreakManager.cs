/*
 * Toggles a braking mode on the aircraft. While it is on and a BreakAircraft component has been
 * found, breakNow is called every frame. The aircraft is searched for every 0.3 seconds, and the
 * search stops once one exists. A toggle made before then flips the flag but changes neither the
 * sprite nor the brake.
 */
using UnityEngine;

public class BreakManager : MonoBehaviour
{
    public UIButton buttonBreak;

    private Aircraft aircraft;
    private BreakAircraft bAircraft;

    private bool isBreakActive;
    
	void Start () 
    {
        InvokeRepeating("findAircraft", 0.3f, 0.3f);
	}

    private void findAircraft()
    {
        aircraft = FindObjectOfType<Aircraft>();

        if (aircraft != null)
        {
            CancelInvoke("findAircraft");
            bAircraft = FindObjectOfType<BreakAircraft>();
        }
    }

    private void Update()
    {
        if (isBreakActive && bAircraft != null)
        {
            bAircraft.breakNow();
        }
    }

    public void breakAircraft()
    {
        // startBreak and stopBreak run only on the toggle itself; the per-frame braking comes from
        // Update reading this flag.
        isBreakActive = !isBreakActive;
        
        if (bAircraft != null)
        {
            if (isBreakActive)
            {
                buttonBreak.GetComponent<UISprite>().spriteName = "Button-Brake-ON";
                bAircraft.startBreak();
            }
            else
            {
                buttonBreak.GetComponent<UISprite>().spriteName = "Button-Brake-OFF";
                bAircraft.stopBreak();
            }
        }
    }
}
