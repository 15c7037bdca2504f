/*
 * Turns a left click or tap during a running game into obstacle moves. When no tutorial is active
 * or shown, each press spawns tap particles where a ray from the follow camera hits geometry. It
 * also moves the tutorial obstacle once if that mode is on, and toggles the obstacle GameManager
 * holds as in target, together with its linked obstacles. Under the invincibility perk, a press
 * while the invincibility timer runs calls ResetPlayerProperties.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    public GameObject TapParticles;
    Vector3 worldPos;
    GameObject pooledTapParticles;
    public float TapParticleDuration = 2f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.isGameRunning && Input.GetMouseButtonDown(0))
        {
            // The GameManager flag and the tutorial panel's isTutorialShown must both be false
            // before a tap counts. The panel is looked up by the key "Tutorial" on every press.
            if (!GameManager.instance.isTutorialActive && !ReferenceManager.instance.uiManager.PanelsRerefences["Tutorial"].GetComponent<TutorialManager>().isTutorialShown)
            {
                SpawnTapParticles(Input.mousePosition);

                // isMoved is set after the call, so the tutorial obstacle answers only the first
                // tap until something clears the flag.
                if (!ReferenceManager.instance.utilityRefrences.tutorialObstacle.isMoved && GameManager.instance.isTutorialObstacle)
                {
                    ReferenceManager.instance.utilityRefrences.tutorialObstacle.MoveObstacle();
                    ReferenceManager.instance.utilityRefrences.tutorialObstacle.isMoved = true;
                }

                if (GameManager.instance.currentObstacleInTarget != null)
                {
                    GameManager.instance.currentObstacleInTarget.MoveObstacle();

                    if (GameManager.instance.currentObstacleInTarget.linkedObstacles.Count > 0)
                    {
                        // Each linked obstacle gets its own MoveObstacle call, so each one flips
                        // its own moved state.
                        for (int i = 0; i < GameManager.instance.currentObstacleInTarget.linkedObstacles.Count; i++)
                        {
                            GameManager.instance.currentObstacleInTarget.linkedObstacles[i].MoveObstacle();
                        }
                    }

                    if (PreferenceManager.GetPerksState == Constants.Invincibility)
                    {
                        if (ReferenceManager.instance.playerScript.invincibilityTimer.isTimerRunning)
                        {
                            ReferenceManager.instance.playerScript.ResetPlayerProperties();
                        }
                    }
                }
            }
        }
    }

    private void SpawnTapParticles(Vector3 tapPos)
    {
        Ray ray = ReferenceManager.instance.playerCameraFolllow._ChildCamera.GetComponent<Camera>().ScreenPointToRay(tapPos);
        RaycastHit hit;
        // The ray reaches 10000 units. A tap that hits nothing spawns no particles.
        if (Physics.Raycast(ray, out hit, 10000))
        {
            worldPos = hit.point;
            Instantiate(TapParticles, worldPos, Quaternion.identity);
        }
    }
    private void SpawnTapParticles()
    {
        pooledTapParticles = Instantiate(TapParticles);
        pooledTapParticles.SetActive(false);
    }

    private void ActivateTapParticles(Vector3 tapPosition)
    {
        pooledTapParticles.transform.position = tapPosition;
        pooledTapParticles.SetActive(true);

        Invoke("DeactivateTapParticles", TapParticleDuration);
    }

    private void DeactivateTapParticles()
    {
        pooledTapParticles.SetActive(false);
    }
}
