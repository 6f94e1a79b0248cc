/*
 * Shows one letter mesh, picked from a letter array, and remembers the letter and word index it
 * was given.
 */
using System;
using UnityEngine;

public class LetterSelector : MonoBehaviour
{
    public LetterArray letterArray;
    public MeshFilter meshFilter;

    internal int wordIndex;

    Tuple<char, int> letterData;

    public void Select(Tuple<char, int> letterData) {
        this.letterData = letterData;
        char letter = letterData.Item1;
        int wordIndex = letterData.Item2;
        // Index -1: the word is found and no letter is left to show.
        if (wordIndex < 0) return;
        // A letter maps to an array slot by its offset from 'a', so 'c' gives index 2; the letter
        // must be lowercase a–z for the index to be in range.
        int index = letter - 'a';
        meshFilter.mesh = letterArray.letters[index];
        // Set only for non-negative indices; with -1, letterData is still replaced but the mesh
        // and wordIndex stay as they were.
        this.wordIndex = wordIndex;
    }

    public Tuple<char, int> GetLetterData() {
        return letterData;
    }

}
