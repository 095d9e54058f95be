/*
 * Turns taps or left clicks into method calls on the buttons listed here. While the camera's
 * object is active, Update reads touch-began events on mobile or left mouse presses elsewhere and
 * passes the screen point to processTouch. processTouch raycasts from the camera, finds the listed
 * button whose transform was hit, plays a click sound and sends the button's message to its
 * target.
 */
using UnityEngine;

public class ButtonsController : MonoBehaviour
{
    public Camera currentCamera;
    public Button[] listOfButtons;
    public bool withSender = false;
    public GameObject clickSoundPrefab;

    private Ray ray;
    private RaycastHit raycastHit;

    // Use this for initialization
    void Start()
    {

    }

    private void playClickSound()
    {
        if (clickSoundPrefab != null)
        {
            // Each click sound is a temporary instance at the origin, destroyed after one second.
            Destroy(Instantiate(clickSoundPrefab, Vector3.zero, Quaternion.identity), 1f);
        }
    }


    /// <summary>
    /// Only the nearest collider along the ray counts; if it belongs to no listed button, nothing
    /// fires and false is returned. A customTag of "nosound" skips the sound; withSender passes the
    /// Button itself as the message argument.
    /// </summary>
    public bool processTouch(Vector2 point)
    {
        ray = currentCamera.ScreenPointToRay(point);

        if (Physics.Raycast(ray.origin, ray.direction, out raycastHit))
        {
            foreach (Button btn in listOfButtons)
            {
                if (btn.transform == raycastHit.transform)
                {

                    if (!withSender)
                    {
                        if (btn.customTag != "nosound")
                        {
                            playClickSound();
                        }
                        btn.target.SendMessage(btn.targetFunction);
                    }
                    else
                    {
                        if (btn.customTag != "nosound")
                        {
                            playClickSound();
                        }
                        btn.target.SendMessage(btn.targetFunction, btn);
                    }

                    return true;
                }

            }
        }
        return false;

    }



    private void touchMonitorMobile(){

        // Returns after the first began touch that hits a button, so at most one button fires per
        // frame.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (processTouch(touch.position))
                    return;
            }

        }



    }

    private void touchMonitorDefault()
    {
        if (Input.GetMouseButtonDown(0))
        {
            processTouch(Input.mousePosition);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (currentCamera.gameObject.activeSelf)
        {
            if (DevicePlatform.IsMobile())
            {
                touchMonitorMobile();
            }
            else
            {
                touchMonitorDefault();
            }
        }
    }
}
