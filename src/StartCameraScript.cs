/*
 * Hands the opening shot over to the follow camera. While this object is enabled, the follow
 * camera stays off. ActivatePlayerCamera sets the follow camera's rotation, turns it on and starts
 * the player. Without the head start perk the player runs at once and this object is destroyed.
 * With the perk, the player's collider and body are disabled while a tween carries the player to a
 * random spawn point of the last spawned patch. OnComplete then restores them, sets the score to
 * 100, clears the perk and starts the run.
 */
using UnityEngine;

public class StartCameraScript : MonoBehaviour
{
    private Vector3 offset;
    public LeanTweenType EaseType = LeanTweenType.linear;
    public float HeadStartSpeed = 1;

    void OnEnable()
    {
        ReferenceManager.instance.playerCameraFolllow.gameObject.SetActive(false);
    }
    void OnStart()
    {
    }

    public void ActivatePlayerCamera()
    {
        ReferenceManager.instance.playerCameraFolllow.SetCameraRotation();
        ReferenceManager.instance.playerCameraFolllow.gameObject.SetActive(true);

        if (PreferenceManager.GetPerksState == Constants.HeadStart)
        {
            ReferenceManager.instance.playerScript.gameObject.GetComponent<CapsuleCollider>().enabled = false;
            ReferenceManager.instance.playerScript.playerBody.enabled = false;
            ReferenceManager.instance.playerScript.animator.SetTrigger("Run");
            ReferenceManager.instance.playerScript.ResetGameSpeed();

            HeadStartSpawnPointsHandler spawnPointHandler = ReferenceManager.instance.environmentSpawnManager.lastSpawnedPatch.gameObject.GetComponent<HeadStartSpawnPointsHandler>();
            // Random.Range with int bounds excludes the upper bound, so any index it returns is
            // valid. An empty SpawnPoints array would make the indexing below throw.
            int spawnPointIndex = Random.Range(0, spawnPointHandler.SpawnPoints.Length);

            LeanTween.move(ReferenceManager.instance.playerScript.gameObject, spawnPointHandler.SpawnPoints[spawnPointIndex], HeadStartSpeed).setOnComplete(OnComplete).setEase(EaseType);
        }
        else
        {
            ReferenceManager.instance.playerScript.animator.SetTrigger("Run");
            ReferenceManager.instance.playerScript.ResetGameSpeed();
            ReferenceManager.instance.playerScript.StartRunning();
            Destroy(this.gameObject);
        }
    }

    void OnComplete()
    {
        ReferenceManager.instance.playerScript.HeadStartParticles.SetActive(false);
        ReferenceManager.instance.uiManager.scoreCount = 100;
        ReferenceManager.instance.uiManager.PanelsRerefences["HUD"].GetComponent<HUD>().SetScore(ReferenceManager.instance.uiManager.scoreCount);
        // -1 matches no perk id, so later checks against HeadStart or Invincibility fail.
        PreferenceManager.GetPerksState = -1;
        PreferenceManager.CanPurchasePerk = 0;
        ReferenceManager.instance.playerScript.gameObject.GetComponent<CapsuleCollider>().enabled = true;
        ReferenceManager.instance.playerScript.playerBody.enabled = true;
        ReferenceManager.instance.playerScript.StartRunning();
        Destroy(this.gameObject);
    }
}
