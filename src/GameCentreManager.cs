/*
 * A MonoBehaviour with no fields or methods, held only as a reference.
 */
using UnityEngine;

public class GameCentreManager : MonoBehaviour
{
}
