/*
 * Sets a colour on the material of the renderer on colorObj.
 */
using UnityEngine;

public class CItemColorSetter : CItemDublicate {

    public GameObject colorObj;

    public void SetColor(Color col) {
        colorObj.GetComponent<Renderer>().material.color = col;
    }
}
