/*
 * Builds a 1024 by 1024 texture made of an 8 by 8 grid of solid 128-pixel squares. Each square is
 * filled with either a random colour or the colour sampled from the same cell of a material's main
 * texture. GetColors fills colorArr. MadeTexture calls it and then paints every cell through
 * FillColorRect into the texture field. Each call returns a new Texture2D.
 */
using UnityEngine;

public class TextureCreator : MonoBehaviour
{
    private Color[] colorArr;
    private Texture2D texture;
    private int rectSize;
    private int colorsInRow = 8;
    private int size = 1024;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void GetColors(Texture2D mainTexture){
        rectSize = size / colorsInRow;
        colorArr = new Color[colorsInRow * colorsInRow];
        for (int i = 0; i < colorsInRow; i++)
        {
            for (int j = 0; j < colorsInRow; j++)
            {
                // Colours are stored column by column as j + i*8. Each sample is taken 8 pixels
                // inside the cell's corner; cell i=2, j=3 reads pixel (264, 392).
                colorArr[j + i * colorsInRow] =
                    mainTexture.GetPixel(i * rectSize + 8, j * rectSize + 8);
            }
        }
    }

    public Texture2D MadeTexture(Material material, bool randomColor){
        // ARGB32 with no mipmaps; the field is replaced on every call, so the caller keeps the
        // returned texture.
        texture = new Texture2D(size,size,TextureFormat.ARGB32,false);
        rectSize = size / colorsInRow;
        // GetPixel needs the source texture to be readable on the CPU.
        GetColors((Texture2D)material.mainTexture);
        for (int i = 0; i < colorsInRow; i++)
        {
            for (int j = 0; j < colorsInRow; j++)
            {
                if (randomColor)
                {
                    FillColorRect(i,j, Random.ColorHSV());
                }else
                    FillColorRect(i,j, colorArr[j + i * colorsInRow]);
            }
        }
        // SetPixel only changes the CPU copy; Apply uploads all 1,048,576 pixels to the GPU.
        texture.Apply();
        return texture;
    }

    void FillColorRect(int col, int row, Color color){
        // col is the x cell and row is the y cell, matching the i and j order used when sampling.
        int x = col * rectSize;
        int y = row * rectSize;
        for (int i = x; i < x+rectSize; i++)
        {
            for (int j = y; j < y+rectSize; j++)
            {
                texture.SetPixel(i,j,color);
            }
        }
    }
}
