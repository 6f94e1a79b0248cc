using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the endless road of the main scene. Init loads the chosen place and links its packs of
/// road segments into a graph (as GeneratorMono does); each new segment is laid at the end of the
/// last one, registered with RoadManager and wired to the previous segment's poles.
/// </summary>
public class WorldCreator : MonoBehaviour
{
    public static WorldCreator Instance;

    Generator generator;
    Vector3 nextPosition;
    WirelineConnectorData lastConnector;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// In test mode the test case's start block and pack are used instead of the place's packs;
    /// the place is loaded all the same, for its textures.
    /// </summary>
    public void Init(bool makeTest, TestCase testCase)
    {
        PlaceDefinition place = AssetBundleLoader.Instance.LoadRoadBundle(PlacesManager.Instance.placeIndex);
        Psychedelic.Instance.SetMaterial(AssetBundleLoader.Instance.GetMainMaterial());
        generator = new Generator(makeTest ? TestSwitcher(testCase) : PlaceSwitcher(place));
        lastConnector = null;
    }

    public void InitialCreateMultiple(int count, Vector3 position)
    {
        nextPosition = position;
        for (int i = 0; i < count; i++)
        {
            Create();
        }
    }

    /// <summary>
    /// Called as the camera's trigger passes a NextTrigger: one more segment goes at the far end of
    /// the road, so the road stays the same length ahead of the car.
    /// </summary>
    public void CreateNext(Vector3 triggerPosition)
    {
        Create();
    }

    void Create()
    {
        GameObject segment = Instantiate(generator.NextPrefab(), nextPosition, Quaternion.identity, transform);
        RoadManager.Instance.Register(segment);

        WirelineConnectorData connector = segment.GetComponent<WirelineConnectorData>();
        if (connector != null)
        {
            connector.Connect(lastConnector);
        }
        lastConnector = connector;

        nextPosition = EndOf(segment);
    }

    /// <summary>
    /// A segment ends at its child tagged NextTrigger, where the next one starts.
    /// </summary>
    static Vector3 EndOf(GameObject segment)
    {
        foreach (Transform t in segment.GetComponentsInChildren<Transform>(true))
        {
            if (t.CompareTag("NextTrigger"))
            {
                return t.position;
            }
        }
        throw new System.InvalidOperationException(segment.name + " has no NextTrigger");
    }

    /// <summary>
    /// Each pack definition is a pack of common and rare blocks; each exit is a transition block
    /// leading to the pack it names. The road starts with one of the place's start exits, chosen
    /// by weight, since the switcher starts with the first pack it is given.
    /// </summary>
    static Switcher PlaceSwitcher(PlaceDefinition place)
    {
        IPack[] packs = new IPack[place.packDefs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            packs[i] = MakePack(place.packDefs[i]);
        }

        var transitions = new Dictionary<IPack, IPack>();
        IPack start = new ConnetionsData(Exits(place.startPrebabArr, packs, transitions)).DivineNextPack();

        Switcher switcher = new Switcher();
        switcher.AddConnection(start, new ArcData(transitions[start], 100));
        for (int i = 0; i < packs.Length; i++)
        {
            switcher.AddConnection(packs[i], Exits(place.packDefs[i].exits, packs, transitions));
        }
        foreach (var transition in transitions)
        {
            switcher.AddConnection(transition.Key, new ArcData(transition.Value, 100));
        }
        return switcher;
    }

    /// <summary>
    /// The test case's start block, then its pack over and over.
    /// </summary>
    static Switcher TestSwitcher(TestCase testCase)
    {
        IPack pack = MakePack(testCase.pack);
        IPack start = new TransitionPack(testCase.startPack.prefab);

        Switcher switcher = new Switcher();
        switcher.AddConnection(start, new ArcData(pack, 100));
        switcher.AddConnection(pack, new ArcData(pack, 100));
        return switcher;
    }

    static IPack MakePack(PackDifinition def)
    {
        return new RareRandomPack(def.commonBlocks, def.rareBlocks, def.rareCoeff, def.minLen, def.maxLen);
    }

    static ArcData[] Exits(PackExit[] exits, IPack[] packs, Dictionary<IPack, IPack> transitions)
    {
        ArcData[] arcs = new ArcData[exits.Length];
        for (int i = 0; i < exits.Length; i++)
        {
            IPack transition = new TransitionPack(exits[i].prefab);
            transitions[transition] = packs[exits[i].nextPack];
            arcs[i] = new ArcData(transition, exits[i].probability);
        }
        return arcs;
    }
}
