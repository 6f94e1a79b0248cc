/// <summary>
/// One generator of GeneratorManager2, with its kind and the selector used while it is current.
/// </summary>
public class GeneratorInfo2
{
    public GeneratorEnum2 generatorType;
    public Generator2 generator;
    public IGeneratorSelector2 selector;
}
