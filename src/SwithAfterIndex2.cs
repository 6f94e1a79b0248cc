/*
 * Chooses between two generator values by position: the default below a threshold index and the
 * other from the threshold on.
 */
using UnityEngine;

public class SwithAfterIndex2 : IGeneratorSelector2{
 
    GeneratorEnum2 defaultGenerator;
    GeneratorEnum2 switchToGenerator;
    int swithOnIndex;

    public SwithAfterIndex2(GeneratorEnum2 defaultGenerator, GeneratorEnum2 switchToGenerator, int swithOnIndex)
    {
        this.defaultGenerator = defaultGenerator;
        this.switchToGenerator = switchToGenerator;
        this.swithOnIndex = swithOnIndex;
    }

    public GeneratorEnum2 GeneratorToUse(int index)
    {
        // With swithOnIndex 5, indices 0 to 4 get defaultGenerator and 5 onward get
        // switchToGenerator; a threshold of 0 or less switches from the start.
        if (index < swithOnIndex) return defaultGenerator;
        return switchToGenerator;
    }
}
