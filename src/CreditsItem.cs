/*
 * Each enable tweens the item's local Y to targetPosition.y over TimeDelay seconds; non-message
 * items hide themselves afterwards, and message items restart from their captured position.
 */
using UnityEngine;
using Facebook.Unity;

public class CreditsItem : MonoBehaviour
{

    public Vector3 targetPosition;
    Vector3 startPosition;
    public bool isMessage;
    public float DelayForNext = 0.75f;

    public float TimeDelay = 3f;

    /// <summary>
    /// Start runs after the first OnEnable, so this flag stops that first enable from resetting the
    /// item to the still-unset startPosition.
    /// </summary>
    bool isFirstTime = true;

    // Use this for initialization
    void Start ()
    {
        startPosition = transform.position;
        isFirstTime = false;
    }

    private void OnEnable()
    {
        if(isMessage && !isFirstTime)
        {
            transform.position = startPosition;
        }
        LeanTween.moveLocalY(gameObject, targetPosition.y, TimeDelay).setOnComplete(OnComplete);
    }

    private void OnDisable()
    {
        gameObject.SetActive(false);
    }

    public void CancelItemTween()
    {
        // Cancels every LeanTween on this object, so OnComplete is not reached.
        LeanTween.cancel(gameObject);
    }

    void OnComplete()
    {
        if (!isMessage)
        {
            gameObject.SetActive(false);
        }
    }
}
