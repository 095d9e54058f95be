using UnityEngine;

public class DEBUGCOLIDERS : MonoBehaviour {

    // Use this for initialization
    void Start() {
        // Invoke looks the method up by name, so renaming search stops the call five seconds in.
        Invoke("search", 5);
    }

    private void search() {
    }
}
