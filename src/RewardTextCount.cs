using UnityEngine;
using UnityEngine.UI;

public class RewardTextCount : MonoBehaviour
{
    /// <summary>
    /// This class only holds a text reference; Start and Update do nothing.
    /// </summary>
    public Text _text;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
