using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Page scroller for the shop: the pages sit side by side in scrollRect's content, each PageWidth
/// wide, and SnapToThisIndex brings one of them into view.
/// </summary>
public class ScrollSnap : MonoBehaviour
{
    public ScrollRect scrollRect;
    public float PageWidth;
    public OnPanelChanged onPanelChanged = new OnPanelChanged();

    [Header("RunTime")]
    public int CurrentIndex;

    public void SnapToThisIndex(int index)
    {
        Vector3 position = scrollRect.content.localPosition;
        scrollRect.content.localPosition = new Vector3(-index * PageWidth, position.y, position.z);
        CurrentIndex = index;
        onPanelChanged.Invoke(index);
    }
}
