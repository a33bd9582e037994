using UnityEngine;

/// <summary>
/// Marks a serialized field that the inspector shows read-only: the value is set by code, not by
/// the designer.
/// </summary>
public class ShowOnlyAttribute : PropertyAttribute
{
}
