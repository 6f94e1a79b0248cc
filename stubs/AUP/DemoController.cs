// Stand-in for AUP.DemoController (AUP Android plugin demo): steps through its demo pages.
using UnityEngine;

namespace AUP
{
    public class DemoController : MonoBehaviour
    {
        public GameObject[] pages;
        int current;

        // Shows the next page (wrapping round) and hides the others.
        public void nextPage()
        {
            if (pages == null || pages.Length == 0) return;
            current = (current + 1) % pages.Length;
            for (int i = 0; i < pages.Length; i++)
                if (pages[i] != null) pages[i].SetActive(i == current);
        }
    }
}
