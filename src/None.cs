/*
 * StateMachineBehaviour that declares nothing, so attaching it adds no state callbacks.
 */
using UnityEngine;

public class None : StateMachineBehaviour
{
}
