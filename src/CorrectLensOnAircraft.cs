/*
 * Keeps the LensFlare on this object in step with the nearest ancestor's CorrectLens. Start finds
 * the flare and, if one is present, schedules changeBrightness every 0.4 seconds and walks up from
 * the parent to the first CorrectLens. Each update copies that brightness and, when changeFlare is
 * set, swaps the flare image.
 */
using UnityEngine;

public class CorrectLensOnAircraft : MonoBehaviour {
    LensFlare lens;

    public Flare flareBig;
    public Flare flareSmall;
    public bool changeFlare = false; //mudar a imagem do lens

    private CorrectLens correctLens;
	// Use this for initialization
	void Start () {
        lens = this.gameObject.GetComponent<LensFlare>();
        if (lens != null)
        {
            InvokeRepeating("changeBrightness", 0.4f, 0.4f);
            bool found = false;
            Transform ptrans = this.gameObject.transform.parent;
            // The walk starts at the parent, so a CorrectLens on this same object is not used; an
            // ancestor is expected to carry one.
            while (!found)
            {
                Component compo = ptrans.gameObject.GetComponent<CorrectLens>();
                if (compo != null)
                {
                    found = true;
                    correctLens = (CorrectLens)compo;
                    if (lens != null)
                    {
                        lens.brightness = correctLens.flareBrightness;
                    }
                }
                else
                {
                    ptrans = ptrans.transform.parent;
                }

            }
        }
	}

    public void changeBrightness()
    {
        if (lens != null && correctLens != null)
        {
            lens.brightness = correctLens.flareBrightness;

            // Within 100 units the big flare is used, farther away the small one; any field of
            // view other than 60 then removes the flare. These values come from CorrectLens's own
            // half-second update, so they can lag.
            if (changeFlare)
            {
                if (correctLens.distance < 100f)
                {
                    lens.flare = flareBig;
                    
                }
                else
                {
                    lens.flare = flareSmall;
                }
                if (correctLens.cameraFieldofView != 60f)
                {
                    lens.flare = null;
                }
            }
        }
    }
}
