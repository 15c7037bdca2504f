/*
 * Polls input each frame, only while GameManager.instance.isGameRunning is true. It reads the left
 * and right arrow keys when useKey is set and the primary mouse button otherwise.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    private Vector2 screenDimension;
    private bool isTutorialDone;

    public bool useKey;

    void Start()
    {
    }

    void Update()
    {

        if (GameManager.instance.isGameRunning)
        {
            if (useKey)
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0) && GameManager.instance.isGameRunning)
                {
                }
            }
        }
    }
}
