/*
 * Picks a random localized comment for the result screen from a term list chosen by the score and
 * by the ratio of score to high score.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Mansplainscore : MonoBehaviour
{
	public Text bubleText;
	public float zeroScoreCutOff;
	public string [] zeroText;
	[Range(0,1.1f)]
	public float[] ratioCutOff;
	public string [] Text0;
	public string [] Text1;
	public string [] Text2;
	public string [] Text3;
	public string [] Text4;
	
	public void Mainsplain(float scoreToHighscoreRatio, int score)
	{	
		Debug.Log("ScoreToHSRatio: " + scoreToHighscoreRatio);
		string toDisplay = string.Empty;
		if (score < 0)
		{
			toDisplay = "How?";
		}
		else if (score < zeroScoreCutOff)
		{
			toDisplay = SelectFrom(GetList(0));
		}
		else
		{
			// The loop stops before the last cut-off. With {0.3, 0.6, 1.1}, a ratio of 0.5 picks
			// ResultDescr/Text2, and a ratio of 0.7 leaves the text empty.
			for (int i = 0; i < ratioCutOff.Length - 1; i++)
			{
				if (scoreToHighscoreRatio < ratioCutOff[i])
				{
					toDisplay = SelectFrom(GetList(i + 1));
					break;
				}
			}
		}
		

		// A ratio of exactly 1, meaning a score equal to the high score, replaces any earlier
		// choice with ResultDescr/Text5.
		if (scoreToHighscoreRatio == 1)
		{
			toDisplay = SelectFrom(GetList(5));
		}

		bubleText.text = toDisplay;
	}

	private List<string> GetList(int ind)
	{
		return LocalizationManager.GetTermsList("ResultDescr/Text" + ind);
	}
	
	private string SelectFrom(List<string> terms)
	{
		var key = terms[Random.Range(0, terms.Count)];
		return LocalizationManager.GetTranslation(key);
	}
}
