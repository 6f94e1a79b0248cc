/*
 * Shows one car parameter as a translated label plus a row of bars. UpdateParam picks the
 * parameter of the given type from the car info and looks up its text under CarSkills/<type>. It
 * then lights a share of bars proportional to where Value sits between MinValue and MaxValue.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CarParamUI : MonoBehaviour
{

    public Text descrText;
    public Image[] levelLine;
    ICarParamValue carParam;
    public Color onColor;
    public Color offColor;

    void UpdateUI(string name)
    {
        descrText.text = name;
        UpdateLine();
    }

    void UpdateLine()
    {
        int numberOfLines = levelLine.Length;
        // Example: min 0, max 10, value 7 and 5 bars give 3.5, which Mathf.RoundToInt rounds to 4
        // lit bars; a value at MinValue lights none and one at MaxValue lights all.
        int litBars = Mathf.RoundToInt( (float)(carParam.Value - carParam.MinValue) / (float)(carParam.MaxValue - carParam.MinValue) * numberOfLines);

        for (int i = 0; i < numberOfLines; i++)
        {
            // Bars below litBars light up; the rest use offColor.
            levelLine[i].color = (i >= litBars) ? offColor : onColor;
        }
    }

    public void UpdateParam(PlayerCarInfo carInfo, CarParamType paramType)
    {
        carParam = carInfo.carParams[paramType];
        string descr = LocalizationManager.GetTranslation($"CarSkills/{paramType.ToString()}");
        UpdateUI(descr);
    }
}
