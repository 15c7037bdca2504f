using UnityEngine.Events;

/// <summary>
/// UnityEvent with an int argument (the new page index), declared as a subclass so it can be given
/// a concrete event type.
/// </summary>
public class OnPanelChanged : UnityEvent<int>
{
}
