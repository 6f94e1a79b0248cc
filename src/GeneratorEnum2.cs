/// <summary>
/// Generator kinds of GeneratorManager2. No value is named anywhere.
/// </summary>
public enum GeneratorEnum2
{
}
