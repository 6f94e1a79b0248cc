/*
 * An asset holding the list of words for the daily word quest.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WordArray", menuName = "Calsaza/WordArray")]
public class WordArray : ScriptableObject
{
    public string[] words;
}
