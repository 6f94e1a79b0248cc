// Stand-in for UnityEngine.Gradient (Unity engine): colour and alpha keys, evaluated linearly between them.
using System;

namespace UnityEngine
{
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        // A new gradient is plain opaque white, as in Unity.
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            // The caller's arrays are kept as they are, so later edits to them change this
            // gradient; Unity copies the keys in and allows at most 8 of each kind.
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (colorKeys != null && colorKeys.Length > 0)
            {
                var ck = (GradientColorKey[])colorKeys.Clone();
                Array.Sort(ck, (p, q) => p.time.CompareTo(q.time));
                int i = Segment(Array.ConvertAll(ck, x => x.time), time, out float f);
                c = Color.Lerp(ck[i].color, ck[Math.Min(i + 1, ck.Length - 1)].color, f);
            }
            if (alphaKeys != null && alphaKeys.Length > 0)
            {
                var ak = (GradientAlphaKey[])alphaKeys.Clone();
                Array.Sort(ak, (p, q) => p.time.CompareTo(q.time));
                int i = Segment(Array.ConvertAll(ak, x => x.time), time, out float f);
                c.a = Mathf.Lerp(ak[i].alpha, ak[Math.Min(i + 1, ak.Length - 1)].alpha, f);
            }
            return c;
        }

        // Index of the key starting the segment holding t (times sorted), and the fraction along it.
        static int Segment(float[] times, float t, out float f)
        {
            f = 0f;
            if (t <= times[0]) return 0;
            int n = times.Length - 1;
            if (t >= times[n]) return n;
            int i = 0;
            while (times[i + 1] < t) i++;
            float span = times[i + 1] - times[i];
            f = span > 0f ? (t - times[i]) / span : 1f;
            return i;
        }
    }
}
