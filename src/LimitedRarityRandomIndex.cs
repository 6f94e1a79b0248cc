/// <summary>
/// Finite sequence of count values from a NonRepeatingRareRandom over common and rare ranges.
/// MoveNext advances the inner provider first, so GenerateNumber copies its fresh value, and it
/// returns false after count values.
/// </summary>
public class LimitedRarityRandomIndex : BaseNumberProvider {

    private int count;

    float rareCoeff;

    private INumberProvider numberProvider;

    public LimitedRarityRandomIndex(int count, int maxCommon, int maxRandom, float rareCoeff) : base() {
        this.count = count;
        numberProvider = new NonRepeatingRareRandom(maxCommon, maxRandom, rareCoeff);
    }
    
    public override bool MoveNext() {
        numberProvider.MoveNext();
        base.MoveNext();
        return index < count;
    }

    protected override int GenerateNumber() {
        return numberProvider.Current;
    }

    public void ResetIndex(int count) {
        this.count = count;
        ResetIndex();
    }
}
