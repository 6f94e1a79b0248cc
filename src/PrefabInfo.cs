/*
 * Component holding an inspector-serialized array of placeholder info entries.
 */
using UnityEngine;

[System.Serializable]
public class PrefabInfo : MonoBehaviour
{
    public PlaceholderInfo[] placeholderInfo;
}
