/*
 * A component that carries one integer tag, set in the editor.
 */
using UnityEngine;

public class TagButton : MonoBehaviour {

    public int customTag;

    public TagButton() {}

}
