/*
 * Empty PropertyAttribute subclass that carries no data; only its type marks a field.
 */
using UnityEngine;

public class ShowOnlyAttribute : PropertyAttribute
{

}
