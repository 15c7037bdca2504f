// Stand-in for the MNPopup native popup plugin (not served by any registry): Show prints what the device would show.
using System;
using System.Collections.Generic;

public class MNPopup
{
    string title;
    string message;
    List<string> actions = new List<string>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string actionTitle, Action callback)
    {
        actions.Add(actionTitle);
    }

    // Nobody taps outside a printed popup, so the listener is never called.
    public void AddDismissListener(Action callback)
    {
    }

    public void Show()
    {
        Console.WriteLine("[MNPopup] " + title + ": " + message + " [" + string.Join("] [", actions) + "]");
    }
}
