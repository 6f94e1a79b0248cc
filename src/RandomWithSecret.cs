/*
 * Finite sequence of count values in which 0 is a secret that appears at most once in the object's
 * life. Until the secret has appeared, each step has a chance of secretChance in 1000 of producing
 * it. Other steps return a NonRepeatingRandom value shifted up by 1, which gives 1 to maxRandom-1.
 */
using UnityEngine;

public class RandomWithSecret : BaseNumberProvider {

    private int count;
    private INumberProvider numberProvider;

    private int secretChance;
    private bool isSecretTime;
    private bool alredyGeneraterdSecret;

    public RandomWithSecret(int count, int maxRandom, int secretChance) : base() {
        this.count = count;
        this.secretChance = secretChance;
        numberProvider = new NonRepeatingRandom(maxRandom - 1);
    }

    public override bool MoveNext() {
        // Rolled before base.MoveNext so GenerateNumber sees this step's decision; secretChance 50
        // gives 5%.
        isSecretTime = !alredyGeneraterdSecret && Random.Range(0, 1000) < secretChance;
        // The inner provider advances even on the secret step.
        numberProvider.MoveNext();
        base.MoveNext();
        return index < count;

    }

    protected override int GenerateNumber() {
        if (isSecretTime) {
            alredyGeneraterdSecret = true;
            return 0;
        }
        return numberProvider.Current + 1;
    }
}
