/*
 * Builds the level generator at Start and instantiates its prefabs on request. Random pack 1 links
 * to two transition packs, each transition pack links on to random pack 2 or 3, and packs 2 and 3
 * link back to the other two random packs. Each ArcData pairs a target with 50 on two-way exits or
 * 100 on a single exit. CreateNext places the next prefab under parent, so it must not run before
 * Start.
 */
using UnityEngine;

public class GeneratorMono : MonoBehaviour
{
    public GameObject[] prefs1;
    public GameObject pref12;
    public GameObject pref13;

    public GameObject[] prefs2;
    public GameObject[] prefs3;

    public Transform parent;

    Generator generator;

    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so each random pack runs 3 or 4 blocks
        // per visit.
        IPack randomPack1 = new RandomPack(prefs1, 3, 5);
        IPack transPack12 = new TransitionPack(pref12);
        IPack transPack13 = new TransitionPack(pref13);
        IPack randomPack2 = new RandomPack(prefs2, 3, 5);
        IPack randomPack3 = new RandomPack(prefs3, 3, 5);

        Switcher switcher = new Switcher();
        switcher.AddConnection(randomPack1, new ArcData(transPack12, 50), new ArcData(transPack13, 50));
        switcher.AddConnection(transPack12, new ArcData(randomPack2, 100));
        switcher.AddConnection(transPack13, new ArcData(randomPack3, 100));
        switcher.AddConnection(randomPack2, new ArcData(randomPack1, 50), new ArcData(randomPack3, 50));
        switcher.AddConnection(randomPack3, new ArcData(randomPack1, 50), new ArcData(randomPack2, 50));
        
        generator = new Generator(switcher);
    }

    public void CreateNext(Vector3 position)
    {
        GameObject prefab = generator.NextPrefab();
        
        Instantiate(prefab, position, Quaternion.identity, parent);
    }
}
