/*
 * On collision or trigger contact with the player, takes the PlayerScript from the contacting
 * object, asks it to change rotation and plays this object's HitAnim state.
 */
using UnityEngine;

public class ObstacleToChangeRotation : MonoBehaviour
{

    Animator animtaor;
    bool canChangeRotation;
    PlayerScript playerScript;

    void Start()
    {
        animtaor = GetComponent<Animator>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(Constants.Player_Tag))
        {
            // The player script is fetched from the contacting object on every contact, so
            // ChanePlayerRotation acts on the object just hit.
            playerScript = collision.gameObject.GetComponent<PlayerScript>();
            ChanePlayerRotation();
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag.Equals(Constants.Player_Tag))
        {
            playerScript = collision.gameObject.GetComponent<PlayerScript>();
            ChanePlayerRotation();
        }
    }

    void ChanePlayerRotation()
    {
        playerScript.ChangePlayerRotation();
        animtaor.Play("HitAnim");
    }
}
