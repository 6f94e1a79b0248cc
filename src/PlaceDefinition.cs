/*
 * Editor-created asset listing a place's starting pack exits and its pack definitions.
 */
using UnityEngine;
using Serialization;
[CreateAssetMenu(fileName = "PlaceDifinition", menuName = "Calsaza/PlaceDifinition")]
public class PlaceDefinition : ScriptableObject
{
    public PackExit[] startPrebabArr;
    public PackDifinition[] packDefs;
}
