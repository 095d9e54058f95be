using UnityEngine;

public class FindDefaultMaterial : MonoBehaviour {

    // Use this for initialization
    void Start() {
        // Reading renderer.material gives each renderer its own material instance.
        foreach (GameObject g in FindObjectsOfType(typeof(GameObject))) {
            if (g.renderer) {
                Debug.Log(g.renderer.material.name + " -> " + g.name);
            }
        }
    }

    // Update is called once per frame
    void Update() {
    }
}
