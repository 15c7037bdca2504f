/*
 * On Awake, sets a fixed string on upText and prints the processed text, the raw text, and RtlFix
 * of the raw text.
 */
using UnityEngine;
using RTL.Components;
using RTL.Utils;

public class UPersianTextExample : MonoBehaviour
{
    [SerializeField]
    private HybridRtlText upText;

    private void Awake()
    {
        upText.text = "سلام بدون نیاز به تغییر متن!";
        print(upText.text);
        print(upText.BaseText);
        print(upText.BaseText.RtlFix());
    }
}
