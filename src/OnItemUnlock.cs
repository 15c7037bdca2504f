/*
 * Concrete UnityEvent type whose listeners receive a single bool argument.
 */
using UnityEngine.Events;

public class OnItemUnlock : UnityEvent<bool>
{
}
