/*
 * Plays named camera animation sequences held by the CameraAnimator singleton.
 * StartCameraAnimation looks a sequence up by name and gives it a root taken from the scene object
 * of that name the first time. It then points the sequence's change-camera event at this object
 * and, only once, runs its next animation on the shared camera. The sequence looked up last is
 * kept as the current one and ticked from Update. ResetAnimation rewinds a sequence so it can be
 * played again.
 */
using System;
using UnityEngine;

public class CameraAnimationPlayer : MonoBehaviour {

    public GameObject spawnPoint01;

    Sequence currentSequence;

    public CameraAnimationPlayer() {}

    Sequence GetSequence(string sequenceName) {
        return CameraAnimator.instance.GetSequence(sequenceName);
    }

    public void StartCameraAnimation(string prefabName) {
        
        // ChangeTarget also replaces this field, so Update ticks whichever sequence was named
        // last; a failed lookup stores null and stops all ticking.
        currentSequence = GetSequence(prefabName);

        if (currentSequence == null) {
            return;
        }

        //Configura o root e root name pela primiera vez
        if (currentSequence.root == null) {
            // The object is found by the same name used for the sequence, and SetRoot needs it to
            // have PivotCameras/Center/Pivot and PivotCameras/CameraTarget children.
            CameraAnimator.instance.SetRoot(GameObject.Find(prefabName), prefabName);
        }

        //Configura o proximo alvo da camera
        currentSequence.eventChangeCameraTarget = gameObject;
        currentSequence.eventChangeCameraTargetFunction = "OnChangeCamera";

        //Inicia a sequencia de animacoes de camera
        if (currentSequence != null && !currentSequence.sequenceStarted) {
            // The flag is set before running, so a later call with the same name only re-points
            // the event target and does not restart the sequence.
            currentSequence.sequenceStarted = true;
            currentSequence.RunNextAnimationWithCamera(CameraAnimator.instance.cameraToAnimate, 1f);
        }

    }

    public void StopCameraAnimation(string sequenceName) {
        Debug.LogError("Not implemented yet.");
    }

    public bool ChangeTarget(string sequenceName) {

        currentSequence = GetSequence(sequenceName);

        if (currentSequence != null) {

            return currentSequence.SwitchViewOn(CameraAnimator.instance.cameraToAnimate);
        }
        return false;
    }

    public void ResetAnimation(string sequenceName) {
        StopCameraAnimation(sequenceName);

        Sequence sequence = GetSequence(sequenceName);

        if (sequence != null) {

            // Both the index and every pivot's played flag are cleared; sequenceStarted is left as
            // it was.
            sequence.animationIndex = 0;

            foreach (CameraPivot pivot in sequence.listOfCameraPivots) {
                pivot.played = false;
            }
        }

    }

    void JumpLadingCamera(Sequence sequence) {

        //Se esse pivo estiver na lista, decisao por positivo
        bool searchNext = true;


        //Se estiver perto do ponto de spawn, volta para a posicao inicial
        if (Vector3.Distance(spawnPoint01.transform.position, sequence.root.transform.position) < 1000) {

            if (searchNext && sequence.animationIndex > 2) {
                sequence.animationIndex = 0;
            }

            searchNext = false;
        }

        if (searchNext && sequence.animationIndex <= 2) {

            sequence.animationIndex = 3;
        }
    }

    void OnAnimationFinish(System.Object sender) {
        // The sender must be a Sequence or this cast throws InvalidCastException.
        Sequence sequence = (Sequence)sender;
        if (sequence.sequenceStarted) {
            sequence.RunNextAnimationWithCamera(CameraAnimator.instance.cameraToAnimate, 1f);
        }
    }

    // Update is called once per frame
    void Update() {
        // With no current sequence, nothing advances this frame.
        if(currentSequence != null) {
            currentSequence.Update();
        }

    }
}
