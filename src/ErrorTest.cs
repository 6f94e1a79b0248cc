using System.Collections.Generic;
using UnityEngine;

public class ErrorTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Invoked by name, so renaming Error breaks this with no compile error.
        Invoke("Error", 7f);
    }

    public void Error()
    {
        List<int> list = null;
        // Indexing a null list throws NullReferenceException.
        list[0] = 10;
    }
}
