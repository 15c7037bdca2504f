/*
 * Holds the text that shows hearts awarded.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartHandler : MonoBehaviour 
{
	public Text HeartCount;
}
