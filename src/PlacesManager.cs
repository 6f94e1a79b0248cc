/*
 * Stores the chosen place setting and applies it by giving the shared main material that place's
 * texture and by setting the camera background and fog colour from placesBgColors. Awake only
 * resolves the saved setting; LoadCurrentPlace or SelectPlace must run to apply it.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlacesManager : MonoBehaviour
{
    public static PlacesManager Instance;
    public Material mainMaterial;
    public Color[] placesBgColors;

    private ContentLockManager contentLockManager;

    public int placeIndex { get; private set; }
    public int placeSettings { get; private set; }

    void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("More than one instance of PlacesManager");
        }

        contentLockManager = GetComponent<ContentLockManager>();

        int curPlace = Storage.Get(KeysInt.PlacesIndex, 0);
        ChangePlace(curPlace);
        Instance = this;
    }

    private void ChangePlace(int newPlaceSettings)
    {
        placeSettings = newPlaceSettings;
        // A setting of -1 means random. Random.Range with ints excludes its upper bound, so the
        // result is 0, or 0 or 1 once Places_Winter is unlocked.
        placeIndex = placeSettings == -1 ? Random.Range(0, contentLockManager.GetLockOpenStatus(LockedContent.Places_Winter) ? 2 : 1) : placeSettings;
    }

    public void LoadCurrentPlace()
    {
        Debug.Log("PlacesManager LoadCurrentPlace");
        SetPlace();
    }

    public bool SelectPlace(int place)
    {
        // Compares against the stored setting, so choosing -1 again returns false without rolling
        // a new place. The value stored is the setting itself, -1 included, not the rolled index.
        if (place == Storage.Get(KeysInt.PlacesIndex, 0)) return false;
        ChangePlace(place);
        Storage.Set(KeysInt.PlacesIndex, placeSettings);
        SetPlace();
        FirebaseAnalytics.LogEvent("Change_Place", "place_index", place);
        return true;
    }

    private void SetPlace()
    {
        // ChangeTexture returns its argument, so placesBgColors needs an entry for every place
        // index.
        int placeInd = ChangeTexture(placeIndex);
        SetCameraBgColor(placeInd);
    }

    private void SetCameraBgColor(int ind)
    {
        Color newColor = placesBgColors[ind];
        CameraSelector2.Instance.SetBgColor(newColor);
        RenderSettings.fogColor = newColor;
    }

    private int ChangeTexture(int ind)
    {
        // Replaces the field with the loader's material on every call, so an Inspector value does
        // not last.
        mainMaterial = AssetBundleLoader.Instance.GetMainMaterial();
        Texture placeTexture = AssetBundleLoader.Instance.GetMainTexture(ind);
        mainMaterial.mainTexture = placeTexture;
        return ind;
    }

    void OnApplicationQuit()
    {
    }
}
