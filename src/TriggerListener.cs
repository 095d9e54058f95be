/*
 * Handles spawn-point triggers for NPC aircraft, one private method per point, each taking the
 * arriving object and driving its NPCController. Point 01 prepares the landing gear. Point 02
 * starts path following with no argument, and 03 and 04 pass 6 and 11. Points 05 to 17 first set
 * the status to taxing_taking_off and then start path following: 05 to 08 pass 15, 22, 11 and 7,
 * 09 to 16 pass 0, and 17 passes 11.
 */
using UnityEngine;

public class TriggerListener : MonoBehaviour {

    public TriggerListener() {}

    /// <summary>
    /// This is the only handler that neither starts path following nor changes the status.
    /// </summary>
    private void OnTriggerSpawnPoint_01(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();

        npcController.PrepareToOpenLandingGear();
    }

    /// <summary>
    /// This is the only call to the overload with no argument; handlers 03 to 17 all pass a value.
    /// </summary>
    private void OnTriggerSpawnPoint_02(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();

        npcController.StartPathFollow();
    }

    /// <summary>
    /// Like 02 but passes 6, and as in 01 to 04 the status is left unchanged.
    /// </summary>
    private void OnTriggerSpawnPoint_03(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();

        npcController.StartPathFollow(6);
    }

    /// <summary>
    /// Passes 11 without touching the status, while 07 and 17 pass the same 11 after setting it.
    /// </summary>
    private void OnTriggerSpawnPoint_04(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();

        npcController.StartPathFollow(11);
    }

    private void OnTriggerSpawnPoint_05(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        // From here on, each handler assigns the status before calling StartPathFollow.
        npcController.status = NPCController.Status.taxing_taking_off;
        npcController.StartPathFollow(15);
    }

    private void OnTriggerSpawnPoint_06(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        // 22 is the largest value any handler passes.
        npcController.StartPathFollow(22);
    }

    private void OnTriggerSpawnPoint_07(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        // Same value as 04 and 17, but here the status is set first.
        npcController.StartPathFollow(11);
    }

    private void OnTriggerSpawnPoint_08(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        // This is the only handler that passes 7.
        npcController.StartPathFollow(7);
    }

    private void OnTriggerSpawnPoint_09(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        // Handlers 09 to 16 are identical: each sets the take-off status and passes 0.
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_10(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_11(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_12(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_13(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        // Same body as 09, with the take-off status and 0.
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_14(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_15(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_16(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        // The last handler passing 0.
        npcController.StartPathFollow(0);
    }

    private void OnTriggerSpawnPoint_17(GameObject currentGameObject) {
        NPCController npcController = currentGameObject.GetComponent<NPCController>();
        npcController.status = NPCController.Status.taxing_taking_off;
        // Repeats 07 exactly, setting the status and passing 11.
        npcController.StartPathFollow(11);
    }
}
