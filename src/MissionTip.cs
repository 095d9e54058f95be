/*
 * Scrolls the current mission text from right to left across a bar as wide as the orthographic
 * camera's view. The text repeats showMessageCount times. Bar and text are then hidden for
 * secondsOff seconds before showing again. Start shows once to compute positions and hides at
 * once, so the first appearance comes after secondsOff.
 */
using UnityEngine;

public class MissionTip : MonoBehaviour
{
    public Camera cam;
    public TextMesh text;
    public GameObject tipBar;

    public float speed = 0.1f;
    public int showMessageCount =  3;
    public float secondsOff =  90;

    private Vector3 startPos;

    private Vector3 endPos;

    private float increment;

    private bool visible = true;

    private float timePassed;

    private int messageShowedCount;

    // Use this for initialization
	void Start () 
    {
        // orthographicSize is half the view height in world units. Size 5 on 1920x1080 gives 10
        // high by about 17.8 wide.
        float height = cam.orthographicSize*2;
        float width = height * Screen.width / Screen.height;

        tipBar.transform.localScale = new Vector3(width, 0.5f, 1);

        startPos = new Vector3(width / 2, text.transform.localPosition.y, text.transform.localPosition.z);

        showTip();
        hideTip();
	}

    private void showTip()
    {
        text.gameObject.SetActive(true);
        tipBar.gameObject.SetActive(true);

        // The running mission's text; the placeholder only where there is no mission.
        text.text = MissionCreator.mission != null ? MissionCreator.mission.textMission : "Aqui vem o texto falando sobre a missao atual";
        // The end lies past the left side by the measured text width, so the whole string leaves
        // before restarting. A width of 17.8 and text width 6 give an end x of about -14.9.
        endPos = new Vector3(-startPos.x - getTextSize(), text.transform.localPosition.y, text.transform.localPosition.z);

        this.text.transform.localPosition = startPos;
        visible = true;

        increment = 0;

        this.messageShowedCount = 0;
    }

    private void hideTip()
    {
        text.gameObject.SetActive(false);
        tipBar.gameObject.SetActive(false);

        this.timePassed = 0;
        visible = false;
    }

    private float getTextSize()
    {
        TextSize textSize = new TextSize(text);
        return textSize.getTextWidth(text.text);
    }
	
	// Update is called once per frame
	void Update () 
    {
        timePassed += Time.deltaTime;

        if (visible)
        {
            text.transform.localPosition = Vector3.Lerp(startPos, endPos, increment);
            // increment is Lerp's 0..1 fraction, so one pass takes 1/speed seconds, which is 10
            // seconds at 0.1.
            increment += speed * Time.deltaTime;

            if (increment > 1f)
            {
                messageShowedCount ++;
                this.text.transform.localPosition = startPos;
                increment = 0;
            }

            // Reaching the repeat count hides the tip; timePassed is zeroed there, and the off
            // period starts.
            if (messageShowedCount >= showMessageCount)
            {
                hideTip();
            }
        }
        else if (timePassed >= secondsOff)
        {
            this.showTip();
        }
	}
}
