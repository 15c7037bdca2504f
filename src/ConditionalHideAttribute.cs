using UnityEngine;

/// <summary>
/// Marks a field to be hidden in the Inspector unless the named field is set (or, with an enum
/// value, equals it).
/// </summary>
public class ConditionalHideAttribute : PropertyAttribute
{
    public string ConditionalSourceField;
    public bool HideInInspector;
    public int EnumValue;

    public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector)
    {
        ConditionalSourceField = conditionalSourceField;
        HideInInspector = hideInInspector;
    }

    public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector, int enumValue)
        : this(conditionalSourceField, hideInInspector)
    {
        EnumValue = enumValue;
    }
}
