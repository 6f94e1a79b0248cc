/// <summary>
/// Picks the generator kind for a step number.
/// </summary>
public interface IGeneratorSelector2
{
    GeneratorEnum2 GeneratorToUse(int index);
}
