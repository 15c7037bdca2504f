/*
 * Exposes one scene-wide UnityEvent through the Instance singleton.
 */
using UnityEngine.Events;
using UnityEngine;


public class EventManager : MonoBehaviourSingleton<EventManager>
{
	public UnityEvent OnPlayerHitWrongObstacle;
}
