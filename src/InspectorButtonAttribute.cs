/*
 * Property attribute that holds a method name, a Type and a button width.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.All)]
public class InspectorButtonAttribute : PropertyAttribute
{
    public static float kDefaultButtonWidth = 80;

    public readonly string MethodName;
    public Type type;

    /// <summary>
    /// Copies the static default when each instance is built, so a later change to
    /// kDefaultButtonWidth affects only attributes created afterwards.
    /// </summary>
    private float _buttonWidth = kDefaultButtonWidth;

    public InspectorButtonAttribute(string MethodName, Type i_Type)
    {
        this.MethodName = MethodName;
        type = i_Type;
    }

    public float ButtonWidth
    {
        get { return _buttonWidth; }
        set { _buttonWidth = value; }
    }
}
