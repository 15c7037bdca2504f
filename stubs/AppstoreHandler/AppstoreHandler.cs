// Stand-in for the AppstoreHandler app-store plugin (not served by any registry): opens an app's store page.
using UnityEngine;

public class AppstoreHandler : MonoBehaviour
{
    public void openAppInStore(string appId)
    {
        Application.OpenURL("market://details?id=" + appId);
    }
}
