using System;
using UnityEngine;

/// <summary>
/// Spawns aircraft prefabs at named points and strips them down to static props.
/// </summary>
public class TerminalSpawnController : MonoBehaviour {

    public TerminalSpawnPoint[] listOfTerminalSpawnPoint;

    int spawnPointIndex;

    public TerminalSpawnController() {}

    public void LoadSpawnPoints(Transform spawnPointsContainer) {

        listOfTerminalSpawnPoint = new TerminalSpawnPoint[spawnPointsContainer.childCount];

        // Children must be named SpawnPoint_1 to SpawnPoint_N with no gap. A missing name makes
        // FindChild return null, and GetComponent then throws.
        for (int i = 0; i < spawnPointsContainer.childCount; i ++) {
            listOfTerminalSpawnPoint[i] = spawnPointsContainer.FindChild("SpawnPoint_" + (i + 1)).GetComponent<TerminalSpawnPoint>();
        }
    }

    private bool AircraftIsGranted(string[] listOfGrantedAircraft, string aircraftName) {
        foreach(string grantedAircraft in listOfGrantedAircraft) {
            // Both sides are trimmed, so padding in the inspector strings is ignored. The match is
            // still case-sensitive.
            if(grantedAircraft.Trim() == aircraftName.Trim()) {
                return true;
            }
        }
        return false;
    }

    private Transform GetSpawnPoint(string prefabName) {
        // Needs a scene object named "SpawnPoint_" plus the prefab name, or .transform throws.
        return GameObject.Find("SpawnPoint_" + prefabName).transform;
    }

    //Rotina especifica do Unity FS que desabilita os componentes para ganhar performance
    public void DisableUnityFS(GameObject currentAircraft) {

        //Remove componentes de velocidades de indicadores
        AirSpeed[] aitSpeedControllers = FindObjectsOfType<AirSpeed>();
        foreach (AirSpeed airSpeed in aitSpeedControllers) {
            Destroy(airSpeed);
        }
        VerticalSpeed[] verticalSpeedControllers = FindObjectsOfType<VerticalSpeed>();
        foreach (VerticalSpeed verticalSpeed in verticalSpeedControllers) {
            Destroy(verticalSpeed);
        }
        AltimeterScript[] altimeterScriptControllers = FindObjectsOfType<AltimeterScript>();
        foreach (AltimeterScript altimerScript in altimeterScriptControllers) {
            Destroy(altimerScript);
        }

        //Remove scripts da rotina de interface HUD
        HorizonMeter[] HorizonMeterControllers = FindObjectsOfType<HorizonMeter>();
        foreach (HorizonMeter horizonMeter in HorizonMeterControllers) {
            Destroy(horizonMeter);
        }
        HeadingScript[] headingScrControllers = FindObjectsOfType<HeadingScript>();
        foreach (HeadingScript headingScript in headingScrControllers) {
            // Only disabled, not destroyed, so these can be turned back on.
            headingScript.enabled = false;
        }

        //Remove scripts de camera para ganhar performance. Apenas desabilita.
        //Mantem a referencia para alterar os valores caso haja necessidade
        TowerCam[] towerCams = FindObjectsOfType<TowerCam>();
        foreach (TowerCam towerCam in towerCams) {
            towerCam.enabled = false;
        }

        //Destroi os controles de quebra do aviao
        BreakAircraft[] breakAircrafts = FindObjectsOfType<BreakAircraft>();
        foreach (BreakAircraft breakAircraft in breakAircrafts) {
            Destroy(breakAircraft);
        }

        //Finaliza as Rotacoes da helice
        RMPEngine[] rmps = FindObjectsOfType<RMPEngine>();
        foreach (RMPEngine rmp in rmps) {
            Destroy(rmp);
        }

        //Destroi rotacoes de roda
        RotatingWheels[] rotatingWheels = FindObjectsOfType<RotatingWheels>();
        foreach (RotatingWheels rotatingWheel in rotatingWheels) {
            Destroy(rotatingWheel);
        }

        //Destroi camera que rotaciona em conjunto com a velocidade
        VelocityCam[] velocityCams = FindObjectsOfType<VelocityCam>();
        foreach (VelocityCam velocityCam in velocityCams) {
            Destroy(velocityCam);
        }


        //Destroi o comando de start automatico para ganhar performance
        Aircraft aircraftScript = currentAircraft.GetComponent<Aircraft>();
        // The physics stripping runs only on objects carrying Aircraft. These need a rigidbody and
        // a "Dynamics" child.
        if(aircraftScript != null) {
            Destroy(currentAircraft.GetComponent<Aircraft>());
            Destroy(currentAircraft.GetComponent<WindAudio>());
            Destroy(currentAircraft.GetComponent<ExplosionManager>());
            // Kinematic so the parked plane neither falls nor gets pushed.
            currentAircraft.rigidbody.isKinematic = true;

            //Desabilita os objetos de calculo de fisica
            Transform dynamicsGameObject = currentAircraft.transform.FindChild("Dynamics");
            Wing[] wings = dynamicsGameObject.GetComponentsInChildren<Wing>();
            foreach(Wing wing in wings) {
                wing.enabled = false;
            }
            MirrorWing[] mirrorWings = dynamicsGameObject.GetComponentsInChildren<MirrorWing>();
            foreach(MirrorWing mirrorWing in mirrorWings) {
                mirrorWing.enabled = false;
            }
            ControlSurface[] controlSurfaces = dynamicsGameObject.GetComponentsInChildren<ControlSurface>();
            foreach(ControlSurface controlSurface in controlSurfaces) {
                controlSurface.enabled = false;
            }
            CenterOfGravity centerOfGravity = dynamicsGameObject.GetComponentInChildren<CenterOfGravity>();
            Destroy(centerOfGravity);
        }

        Transform currentChild;

        //Desativa as luzes dos avioes
        Transform modelGameObject = currentAircraft.transform.FindChild("Model");

        currentChild = modelGameObject.FindChild("Lights");
        if(currentChild != null) {
            currentChild.gameObject.SetActive(false);
        }
        currentChild = modelGameObject.FindChild("Shadow");
        if(currentChild != null) {
            currentChild.gameObject.SetActive(false);
        }
    }

    public GameObject SpawnAircraft(string prefabName) {

        //Busca o ponto de spawn
        Transform spawnPoint = GetSpawnPoint(prefabName);

        //Cria um clone do aviao
        GameObject prefab = (GameObject)Resources.Load("Aircraft/" + prefabName);
        // The prefab must exist under Resources/Aircraft, or Instantiate gets null.
        GameObject newAircraft = (GameObject)Instantiate(prefab, spawnPoint.position, spawnPoint.rotation);

        //Aplica rotina de desabilitar componentes do unityfs
        DisableUnityFS(newAircraft);

        //Renomeia os avioes com os nomes originais para facilitar identificacao
        newAircraft.name = prefabName;

        return newAircraft;
    }
}
