using System;
using UnityEngine;

/// <summary>
/// Draws a shadow for the one Aircraft found at start, placed at the height of the last ground the
/// wheels touched or the terrain below the plane.
/// </summary>
public class ShadowManager : MonoBehaviour
{

    private Aircraft aircraft;

    private Vector3 firstPosition;

    private Vector3 firstScale;

    private Vector3 scaleRecent;

    private Color color;

    private float altitudeShadow;

    private WheelCollider[] wheels;

    private int ctd;

    void Start()
    {

        //Procura pelo aviao
        aircraft = FindObjectOfType<Aircraft>();

        //Se nao achou, desliga o objeto. Fica assim no menu
        if (aircraft == null)
        {
            gameObject.SetActive(false);
            return;
        }

        //Busca as rodas para determinar se esta tocando o chao
		wheels = aircraft.GetComponentsInChildren<WheelCollider>();

        //Configuracao incial da sombra
        firstScale = transform.localScale;
        scaleRecent = new Vector3(0, 0, 0);
        // Unparented so the shadow's rotation and scale no longer follow the plane; from here on
        // localPosition is a world position.
        transform.parent = null;
        color = renderer.material.color;
        // Offset from the plane, read after unparenting so both values are world positions.
        firstPosition = transform.localPosition - aircraft.transform.position;
        // The ground reference starts at the plane's own height, so Hatual starts at 0.
        altitudeShadow = aircraft.transform.position.y;

        //Aplica o layer em que a cena recem inicializada deve ser inserida
        gameObject.layer = LayerMask.NameToLayer("AircraftShadow");
    }

    /**
     * Executa o processamento final de posicao da sombra
     * 
     * Calcula a posicao da sombra na nova posicao do aviao
     */
    void LateUpdate()
    {

        //Se nao houver aviao, nao faz nada
		if (aircraft == null)
		{
			return;
		}

        //CONTADOR: POR QUESTOES DE PERFORMANCE, ATUALIZA O TERRENO 1 A CADA 50 VEZES QUE FOR NECESSARIO
        ctd ++;


        //Calcula a posicao e a escala da sombra no mapa

		//Faz a regressao linear da leitura atual da altimetro em relacao ao ultimo terreno que ele tocou

		//Propriedades da altura
		float H0 = 100f; //Altura em metros que deve ser a sombra mais afastada
		float Hatual = aircraft.transform.position.y - altitudeShadow;

		//Propriedades da distancia da sombra (posicao x e z)
		float Dmax = 50f; //Distancia maxima que a sombra deve se afastar;
		// Linear and unclamped: 100 m above the reference shifts x and z by 50, and 200 m shifts
		// them by 100.
		float Datual = Hatual / H0 * Dmax;

		//Determina se esta tocando o chao
		bool periferico_tocando = false;
		for (int i = 0; i < wheels.Length; i++) {
			// One grounded wheel is enough to count as touching.
			periferico_tocando = wheels[i].isGrounded ? true : periferico_tocando;
		}
		
		
		//Atualiza a posicao do terreno caso ele pare de ter um terreno para ser resgistrado, inicia em 0
		altitudeShadow = periferico_tocando ? aircraft.transform.position.y : altitudeShadow;
		
		//Aplica rotacao da sombra de forma a manter a sombra seguindo diretamente para o horizontal
		transform.eulerAngles = new Vector3(90, aircraft.transform.eulerAngles.y, aircraft.transform.eulerAngles.z);
		
		//Aplica a posicao da sombra
		transform.position = new Vector3(aircraft.transform.position.x + Datual + firstPosition.x, //Aplica a posicao x atraves da funcao de regressao linear
		                                 altitudeShadow, //Eixo y copia a posicao do altimetro
		                                 aircraft.transform.position.z + Datual + firstPosition.z); //Aplica a posicao z atraves da funcao de regressao linear

        //Calcula a escala
		float Hsombra = altitudeShadow - aircraft.transform.position.y;
		float Hmax = 2; //A escala final deve ser 2 vezes a escala inicial

        //A diferenca total de escala = escala inicial da sombra * (2 - 1 (fator escalar))
		float diffScale = firstScale.x * (Hmax - 1); 

        //Aplica a mesma regressao linear, e usa a altura como referencia para o fator escalar
		float attScale = firstScale.x + (diffScale * Hsombra / H0);

        //A escala minima deve ser a inicial pela 10
		float minScale = firstScale.x / 10;

        //Se a escala for menor que a minima, aplica a minima
		attScale = attScale < minScale ? minScale : attScale;

        //XYZ igual a escala
		scaleRecent.x = attScale;
		scaleRecent.y = attScale;
		scaleRecent.z = attScale;
		transform.localScale = scaleRecent;

		// Alpha follows the scale ratio: 0.8 on the ground and 0.3 at 50 m.
		color.a = (attScale / firstScale.x) - 0.2f;

		renderer.material.color = color;

        //Se for menor que 500m de altura, sempre aplica o ultimo terreno
        if (AltimeterScript.y < 500)
        {
            updateAltitude();
        }

        //Caso seja maior que isso recalcula o terreno 1 a cada 50 interacoes
        else if (ctd % 50 == 0)
        {
            updateAltitude();
        }
    }


    /**
     * Atualiza a referencia de terreno baixo do aviao
     */
    private void updateAltitude()
    {

        //Raycast em direcao ao chao
        RaycastHit hit;
        if (Physics.Raycast(aircraft.transform.position, -Vector3.up, out hit))
        {

            //If para ignorar elementos 3d dentro da cena
            if (hit.transform.gameObject.name.IndexOf("Terrain") >= 0)
            {
                altitudeShadow = hit.point.y;
            }
        }
    }
}
