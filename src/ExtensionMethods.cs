using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class ExtensionMethods
{
    public static string GetUniqueHash()
    {
        return Guid.NewGuid().ToString("N");
    }

    public static IEnumerable<T> NullToEmpty<T>(this IEnumerable<T> i_Items)
    {
        return i_Items ?? Enumerable.Empty<T>();
    }

    /// <summary>
    /// Finds a descendant by name, inactive ones too, depth first; null when there is none.
    /// </summary>
    public static GameObject FindObject(this GameObject i_Parent, string i_Name)
    {
        foreach (Transform child in i_Parent.transform)
        {
            if (child.name == i_Name)
            {
                return child.gameObject;
            }

            GameObject found = child.gameObject.FindObject(i_Name);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    public static void InvokeSafe(this Action i_Action)
    {
        if (i_Action != null)
        {
            i_Action();
        }
    }

    public static void InvokeSafe(this UnityEvent i_Event)
    {
        if (i_Event != null)
        {
            i_Event.Invoke();
        }
    }

    /// <summary>
    /// Sets the object and its children, not their children: a dialog under the message box canvas
    /// keeps its own texts and buttons active, so showing the dialog shows them.
    /// </summary>
    public static void SetActiveRecursivelyF(this GameObject i_GameObject, bool i_Active = true)
    {
        i_GameObject.SetActive(i_Active);
        foreach (Transform child in i_GameObject.transform)
        {
            child.gameObject.SetActive(i_Active);
        }
    }

    public static void SetAlpha(this Graphic i_Graphic, float i_Alpha)
    {
        Color color = i_Graphic.color;
        color.a = i_Alpha;
        i_Graphic.color = color;
    }

    public static void SetX(this Transform i_Transform, float i_X)
    {
        i_Transform.position = i_Transform.position.Change(i_X);
    }

    public static void SetLocalX(this Transform i_Transform, float i_X)
    {
        i_Transform.localPosition = i_Transform.localPosition.Change(i_X);
    }

    /// <summary>
    /// A copy of the vector with the given coordinates replaced.
    /// </summary>
    public static Vector3 Change(this Vector3 i_Vector, float? i_X = null, float? i_Y = null, float? i_Z = null)
    {
        return new Vector3(i_X ?? i_Vector.x, i_Y ?? i_Vector.y, i_Z ?? i_Vector.z);
    }
}
