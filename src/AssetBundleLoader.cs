/*
 * Loads Unity asset bundles from StreamingAssets and keeps shared assets in static fields, so
 * later loader instances reuse them. The first LoadRoadBundle call opens the "main" bundle and
 * takes two materials, the parking prefab and one texture per road from it. It then gives the
 * arrow material to the MoveMaterial on the same GameObject and clears firstTime. Each call
 * returns the PlaceDefinition named after the road, either from an already loaded bundle of that
 * name or by loading that bundle from file. The getters only return what these loads stored, so
 * they yield null before the first load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleLoader : MonoBehaviour
{
    private static bool firstTime = true;
    private AssetBundle loadedBundle;
    private static Material mainMaterial;
    private static Material arrowMaterial;
    private static Texture[] mainTextureArr;
    private static GameObject[] containerAreaArr;
    private static GameObject parkingArea;

    public static AssetBundleLoader Instance;


    string[] assetRoadNames = {"grassroad", "winterroad", "beachroad", "retroroad"};
    string[] textureNames = { "Colors_texture_Grass", "Colors_texture_Winter", "Colors_texture_goldWorld", "Colors_texture_WW" };

    Shader KTshader;
    Material KTmaterial;

    private void Awake()
    {
        // Only the first loader becomes Instance; a later one removes its own component at once
        // and touches no shared state.
        if (Instance != null)
        {
            DestroyImmediate(this);
            return;
        }

        // One slot per road, in the order of assetRoadNames and textureNames (4 entries); made with
        // the first load, as a later loader finds the bundles already loaded.
        if (firstTime)
        {
            mainTextureArr = new Texture[4];
            containerAreaArr = new GameObject[4];
        }

        Instance = this;
    }

    public Material GetArrowMaterial()
    {
        return arrowMaterial;
    }

    public Material GetMainMaterial()
    {
        return mainMaterial;
    }

    public Texture GetMainTexture(int ind)
    {
        return mainTextureArr[ind];
    }

    public GameObject GetContainerArea(int ind)
    {
       return containerAreaArr[ind];
    }

    public GameObject GetParkingArea()
    {
        return parkingArea;
    }

    /// <summary>
    /// ind indexes assetRoadNames and the cache arrays in step, so it must be 0 to 3.
    /// </summary>
    public PlaceDefinition LoadRoadBundle(int ind)
    {
        if(firstTime)
        {
            AssetBundle mainBundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, "main"));
            mainBundle.LoadAllAssets();

            mainMaterial = mainBundle.LoadAsset<Material>("Colors_env");
            arrowMaterial = mainBundle.LoadAsset<Material>("Colors_Special");
            GetComponent<MoveMaterial>().material = arrowMaterial;

            parkingArea = mainBundle.LoadAsset<GameObject>("Parking");
            for (int i = 0; i < textureNames.Length; i++)
            {
                mainTextureArr[i] = mainBundle.LoadAsset<Texture>(textureNames[i]);
            }
            firstTime = false;
        }

        IEnumerable<AssetBundle> bundles = AssetBundle.GetAllLoadedAssetBundles();

        foreach(AssetBundle bundle in bundles)
        {
            // A road bundle that is already loaded is reused instead of being loaded a second
            // time, and containerAreaArr[ind] is not refilled here. The static array keeps the
            // prefab stored by the load that first opened the bundle.
            if(bundle.name == assetRoadNames[ind])
            {
                return bundle.LoadAsset<PlaceDefinition>(assetRoadNames[ind]);
            }
        }

        loadedBundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, assetRoadNames[ind]));
        containerAreaArr[ind] =  loadedBundle.LoadAsset<GameObject>(ResourceNames.CONTAINERAREA_PREF_ARR[ind]);
        return loadedBundle.LoadAsset<PlaceDefinition>(assetRoadNames[ind]);
    }

}
