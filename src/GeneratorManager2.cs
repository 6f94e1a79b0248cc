/*
 * GeneratorManager2 keeps one generator per kind and, on each Generate, asks the current selector
 * which kind the next step number calls for, switching only when that kind differs before letting
 * the chosen generator spawn. Generator2 takes an element from its pack, clones it where the
 * previous element left off, augments the clone and reads the next spawn point from its position
 * fetcher. Switcher walks a graph of packs: the first pack added comes first, then each next pack
 * is drawn by weight from the current pack's arcs, which ConnetionsData keeps as running sums.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class GeneratorManager2 {

    private Generator2 curGenerator;
    private IGeneratorSelector2 curSelector;
    private GeneratorEnum2 curType;

    private INumberProvider numberProvider;

    private Dictionary<GeneratorEnum2, GeneratorInfo2> generatorDic;

    /// <summary>
    /// The first info's kind becomes current, so genArr needs at least one entry.
    /// </summary>
    public GeneratorManager2(params GeneratorInfo2[] genArr) {
        InitDic(genArr);
        SwitchGenerator(genArr[0].generatorType);
    }

    private void InitDic(GeneratorInfo2[] genArr) {
        generatorDic = new Dictionary<GeneratorEnum2, GeneratorInfo2>();

        for (int i = 0; i < genArr.Length; i++) {
            var curInfo = genArr[i];
            // A later info with the same kind replaces an earlier one.
            generatorDic[curInfo.generatorType] = curInfo;
        }
    }

    public void Generate() {
        SelectGenerator();
        curGenerator.Generate();
    }

    private void SelectGenerator() {
        numberProvider.MoveNext();
        // The provider is stepped before every generation, so each call reads a fresh step number.
        GeneratorEnum2 gtype = curSelector.GeneratorToUse(numberProvider.Current);
        if (gtype != curType) {
            SwitchGenerator(gtype);
        }
    }

    private void SwitchGenerator(GeneratorEnum2 gtype) {
        GeneratorInfo2 genInfo = generatorDic[gtype];

        curGenerator = genInfo.generator;
        curSelector = genInfo.selector;
        curType = genInfo.generatorType;
    }
}


public class Generator2 {
    private IPack2 pack;
    private IAugmentor2 augmentor;
    private IAugmentor2 positionFetcher;

    private GameObject currentElement;
    private Vector3 nextPosition;

    public Generator2() {

    }

    public void Generate() {
        CreateElement();
        ConfigureElement();
    }

    private void CreateElement() {
        currentElement = pack.NextElement();
        // Augmentation below runs on the spawned clone, not on the object the pack returned.
        currentElement = GameObject.Instantiate(currentElement, nextPosition, Quaternion.identity);
    }

    private void ConfigureElement() {
        currentElement = augmentor.Augment(currentElement);
        // The fetched object's position is where the next clone spawns; the first clone uses the
        // default zero vector.
        nextPosition = positionFetcher.Augment(currentElement).transform.position;
    }
}



public class Switcher {

    private Dictionary<IPack, ConnetionsData> graph;

    private IPack current;
    private bool isFirstElement;
    private IPack firstPack;


    public Switcher() {
        graph = new Dictionary<IPack, ConnetionsData>();
        current = null;
        firstPack = null;
        isFirstElement = true;
    }

    public void AddConnection(IPack pack, params ArcData[] arcData) {
        ConnetionsData conn = new ConnetionsData(arcData);

        graph[pack] = conn;

        // Only the first pack added becomes the start; adding it again replaces its arcs but keeps
        // it first.
        if (firstPack == null) {
            firstPack = pack;
        }
    }


    public bool MoveNext() {
        if (isFirstElement) {
            current = firstPack;
            isFirstElement = false;
        }
        else {
            current = graph[current].DivineNextPack();
        }

        // False when there is no start pack or the drawn next pack is null.
        return !(current == null);

    }

    public IPack Current {
        get { return current; }
    }



}


public struct ArcData {
    public IPack pack;
    public int probability;

    public ArcData(IPack pack, int probability) {
        this.pack = pack;
        this.probability = probability;
    }
}

public struct ConnetionsData {
    private IPack[] packs;
    private int[] probabilities;

    public ConnetionsData(params ArcData[] arcData) {

        int sum = 0;
        int length = arcData.Length;
        packs = new IPack[length];
        probabilities = new int[length];

        for (int i = 0; i < length; i++) {
            packs[i] = arcData[i].pack;
            sum += arcData[i].probability;
            // Weights become running sums, e.g. 30 and 70 give 30 and 100.
            probabilities[i] = sum;
        }
    }

    public IPack DivineNextPack() {
        int roll = Random.Range(0, 100);
        int i = 0;
        // The roll runs 0 to 99; with sums 30 and 100, rolls 0 to 30 (31 in 100) pick the first
        // pack and 31 to 99 the second.
        while (roll > probabilities[i]) {
            i++;
        }

        return packs[i];
    }
}
