/*
 * Empty marker component identifying the camera used for lens-flare brightness.
 */
using UnityEngine;

public class CameraForLens : MonoBehaviour
{
}
