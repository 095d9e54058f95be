/*
 * Holds the list of named camera sequences and the camera they animate, published through a static
 * instance so other components can reach them. Start adds disabled SmoothLookAt and LinearMove
 * components to that camera. GetSequence compares trimmed names and returns the first match, or
 * logs and returns null. SetRoot binds a sequence to a scene object, wiring each of its pivots to
 * that object's pivot children before resetting the pivot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraAnimator : MonoBehaviour {
    public static CameraAnimator instance;

    public List<Sequence> listOfCameraPivotsController = new List<Sequence>();

    //Camera a ser animada
    public Camera cameraToAnimate;

    //Gameobject que devera receber o evento finish
    public GameObject eventChangeCameraTarget;
    public string eventChangeCameraTargetFunction;

    private Sequence currentSequence;

    public void AddSequence() {
        listOfCameraPivotsController.Add(new Sequence());
    }

    public void DeleteSequence(Sequence sequence) {
        listOfCameraPivotsController.Remove(sequence);
    }

	void Awake () {
        // Awake runs before any Start, so the instance is set before it is used; a second
        // CameraAnimator would overwrite it.
        instance = this;
	}

	void Start () {

        SmoothLookAt smoothLookAt = cameraToAnimate.gameObject.AddComponent<SmoothLookAt>();
        smoothLookAt.smooth = false;
        smoothLookAt.enabled = false;

        LinearMove linearMove = cameraToAnimate.gameObject.AddComponent<LinearMove>();
        linearMove.enabled = false;
	}

    public static void HideAllCameraFromView() {
        foreach(Sequence sequence in instance.listOfCameraPivotsController) {
            sequence.hideFromView = true;
        }
    }

    public Sequence GetSequence(string sequenceName) {

        foreach(Sequence sequence in listOfCameraPivotsController) {
            // Both sides are trimmed, so a stored name " intro " matches a request for "intro";
            // with duplicates the earliest entry wins.
            if(sequence.sequenceName.Trim() == sequenceName.Trim()) {
                return sequence;
            }
        }

        Debug.LogError("Dependence sequence not found");
        return null;
    }

    public void SetRoot(GameObject animationRoot, string sequenceName) {

        // If no sequence matches, this is null and the root assignment below throws.
        Sequence currentSequence = GetSequence(sequenceName);
        Transform rotationPivot = animationRoot.transform.FindChild("PivotCameras").FindChild("Center");
        Transform linearPivot = rotationPivot.FindChild("Pivot");
        Transform cameraTarget = animationRoot.transform.FindChild("PivotCameras").FindChild("CameraTarget");

        currentSequence.root = animationRoot;
        currentSequence.prefabName = animationRoot.name;

        foreach (CameraPivot pivot in currentSequence.listOfCameraPivots) {
            
            pivot.eventTarget = eventChangeCameraTarget;

            //Configura e desabilita o componente de rotacao, apenas usado em animacoes do tipo Rotate
            pivot.pivotRotateGameObject = rotationPivot.GetComponent<RotateGameObject>();
            // Every pivot shares the RotateGameObject on Center, and it is disabled again for each
            // pivot, whatever its type.
            pivot.pivotRotateGameObject.enabled = false;

            // The two rotate types turn around Center; every other type moves the Pivot child
            // under it.
            if (pivot.animationType == CameraPivot.AnimationType.rotate_look_at || pivot.animationType == CameraPivot.AnimationType.rotate) {
                pivot.pivot = rotationPivot;
            } else {
                pivot.pivot = linearPivot;
            }

            pivot.targetLookAt = cameraTarget;

            pivot.ResetPivot();

        }
    }
}
