using System;
using UnityEngine;

/// <summary>
/// Shakes this transform's local position, with strength and gap set by weather, speed and
/// altitude.
/// </summary>
public class Turbulence : MonoBehaviour {

    Aircraft aircraft;

    Vector3 firstPosition;

    public float power = 1;
    public float initAtKnots = 30;

    void Start() {
        aircraft = FindObjectOfType<Aircraft>();

        firstPosition = transform.localPosition;

        turbulence();
	}


    void turbulence() {
        float retificadorXY = 0;
        float tempoSegundos = 0;

        if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_CLEAR_SKY) {
            // The integer Range excludes its maximum, so this yields 0 to 4.
            retificadorXY = UnityEngine.Random.Range(0, 5);
            tempoSegundos = UnityEngine.Random.Range(3, 15);
        } else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_SOME_CLOUDS) {
            retificadorXY = UnityEngine.Random.Range(0, 10);
            tempoSegundos = UnityEngine.Random.Range(3, 15);
        } else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_RAINING) {
            retificadorXY = UnityEngine.Random.Range(0, 20);
            tempoSegundos = UnityEngine.Random.Range(2, 5);
        } else if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_THUNDER_STORM) {
            retificadorXY = UnityEngine.Random.Range(0, 40);
            tempoSegundos = UnityEngine.Random.Range(1, 3);
        }

        //Quanto maior a velocidade, maior os efeitos da turbulencia
        float retificadorVelocidade = aircraft.GetAirspeedKnots() / initAtKnots;
        retificadorVelocidade = retificadorVelocidade > 1f ? 1 : retificadorVelocidade;

        //Quanto menor a altitude, menor a turbulencia
        float altitude = AltimeterScript.y;
        // The factor is 1 up to 500, grows to 2 at 1000 and stays there, then drops to 0.1 above
        // 4000.
        float retificadorAltitude = altitude / 500;
        retificadorAltitude = retificadorAltitude < 1 ? 1 : retificadorAltitude;
        retificadorAltitude = retificadorAltitude > 2 ? 2 : retificadorAltitude;
        retificadorAltitude = AltimeterScript.y > 4000 ? 0.1f : retificadorAltitude;

        //Aplica todos os retificadores
        retificadorXY = (retificadorXY / 10 * retificadorVelocidade * power) * retificadorAltitude;

        bool negativo = UnityEngine.Random.Range(0, 100) % 2 == 0 ? true : false;

        float direcionalX = (negativo ? -1 : 1) * retificadorXY;

        //Aplica a rotina de turbulencia em direcao aleatoria
		transform.localPosition = new Vector3(transform.localPosition.x + direcionalX, //Eixo x
										      transform.localPosition.y + direcionalX, //Center y
										      transform.localPosition.z); //z

        //Agenda a proxima turbulencia
        Invoke("turbulence", tempoSegundos);

        //Rotina para nao deixar a camera muito instavel. Fica dando round trip
		Invoke ("adjust", 0.2f);
    }


    //Apenas ajusta a camera que esta com turbulencia para a posicao inicial
    void adjust() {
        transform.localPosition = firstPosition;
    }
}
