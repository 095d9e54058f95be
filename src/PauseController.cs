/*
 * Pausing sets the static isPaused flag, the audio listener and Time.timeScale together. The pause
 * menu, minimap and on-screen joystick graphics are shown or hidden around it. The control scheme,
 * accelerometer or virtual joystick, is loaded from and saved to the CONTROLLER_TYPE preference.
 * Switching to the accelerometer leaves a calibration pending: resuming keeps time frozen and
 * shows a calibrate-and-resume button until recalibrate runs. The static instance set in Awake
 * lets ShowCalibrationPanel reach that flow.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    public static bool isPaused = false;

    public GameObject pauseMenu;
    public UISprite labelAccelerometer;
    public UISprite labelVirtualJoystick;

    public GameObject buttonCalibrateAccelerometerAndResume;
    public GameObject minimap;
    public GUITexture mancheBkg;
    public GUITexture mancheLever;

    public GameObject changeControlButton;

    enum ControlType
    {
        accelerometer,
        virtual_joystick
    }

    private int ctd;
    private bool pendingCalibration;

    private static PauseController instance;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        bool canUseAccelerometer = true;

        // Load saved info.
        ControlType controlType = (ControlType)PlayerPrefs.GetInt("CONTROLLER_TYPE");

        if (controlType == ControlType.accelerometer)
        {
            JoystickManche.usingAccelerometer = true;
            mancheBkg.enabled = false;
            mancheLever.enabled = false;
        }
        else
        {
            JoystickManche.usingAccelerometer = false;
            mancheBkg.enabled = true;
            mancheLever.enabled = true;
        }

        labelAccelerometer.enabled = JoystickManche.usingAccelerometer;
        labelVirtualJoystick.enabled = !JoystickManche.usingAccelerometer;

        if (!canUseAccelerometer)
        {
            changeControlButton.SetActive(false);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        ctd++;

        if (Input.GetKeyDown(KeyCode.P))
        {
            // ctd counts frames since the last toggle. Pausing needs more than 5 frames since
            // then, while unpausing is immediate.
            if (!isPaused && ctd > 5)
            {
                ctd = 0;
                setPause(!isPaused);
            }
            else if (isPaused)
            {
                ctd = 0;
                setPause(!isPaused);
            }
        }
    }

    public static void setPause(bool pause)
    {
        PauseController.isPaused = pause;
        AudioListener.pause = pause;
        // timeScale 0 halts scaled time and physics, while Update keeps running, so the P key
        // still works during a pause.
        Time.timeScale = pause ? 0 : 1;
    }

    public void enablePause()
    {
        // The same call opens the menu or, if it is already showing, resumes.
        if (pauseMenu.activeSelf)
        {
            resumeGame();
        }
        else
        {
            AdController.HideBanner();
            pauseMenu.SetActive(true);
            setPause(true);
            if (minimap != null)
                minimap.SetActive(false);
            mancheBkg.enabled = false;
            mancheLever.enabled = false;
        }
    }

    public void resumeGame()
    {
        pauseMenu.SetActive(false);

        if (minimap != null)
            minimap.SetActive(true);

        // The joystick graphics come back only for the virtual joystick scheme.
        if (!JoystickManche.usingAccelerometer)
        {
            mancheBkg.enabled = true;
            mancheLever.enabled = true;
        }

        // With a calibration pending, time and audio stay paused and only the button appears;
        // recalibrate then unpauses and restores the banner.
        if (!pendingCalibration)
        {
            setPause(false);
            AdController.ShowBanner();
        }
        else
        {
            buttonCalibrateAccelerometerAndResume.SetActive(true);
        }
    }

    public void changeControl()
    {
        if (JoystickManche.usingAccelerometer == false)
        {
            JoystickManche.usingAccelerometer = true;
        }
        else
        {
            JoystickManche.usingAccelerometer = false;
        }

        // Only a switch to the accelerometer needs calibration; switching back clears the pending
        // flag.
        pendingCalibration = JoystickManche.usingAccelerometer;

        labelAccelerometer.enabled = JoystickManche.usingAccelerometer;
        labelVirtualJoystick.enabled = !JoystickManche.usingAccelerometer;

        // The new scheme is saved immediately, so the next Start loads it.
        PlayerPrefs.SetInt("CONTROLLER_TYPE", JoystickManche.usingAccelerometer ? (int)ControlType.accelerometer : (int)ControlType.virtual_joystick);
        PlayerPrefs.Save();
    }

    public void recalibrate()
    {
        pendingCalibration = false;
        buttonCalibrateAccelerometerAndResume.SetActive(false);

        CalibrationManager.Calibrate();

        setPause(false);
        AdController.ShowBanner();
    }

    public static void ShowCalibrationPanel()
    {
        if (JoystickManche.usingAccelerometer)
        {
            // Needs an instance set by Awake. Time and audio are frozen directly, leaving isPaused
            // unchanged. resumeGame then sees the pending flag and shows the calibrate button
            // instead of unpausing.
            instance.pendingCalibration = true;
            AudioListener.pause = true;
            Time.timeScale = 0;

            instance.resumeGame();
        }
    }

    public void exit()
    {
        pauseMenu.SetActive(false);
        MissionTutorial.isOnTutorial = false;
        // Unpauses before loading, since timeScale and audio pause are global and would otherwise
        // carry into the next scene.
        setPause(false);

        PlayerPrefs.SetString("TO_LOAD", "MainMenu");
        PlayerPrefs.Save();

        Application.LoadLevel("Loading");
    }
}
