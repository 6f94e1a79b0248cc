/*
 * Declares a MonoBehaviour with no members, so attaching it to a GameObject adds no behaviour.
 */
using UnityEngine;

public class NewBehaviourScript33 : MonoBehaviour
{
}
