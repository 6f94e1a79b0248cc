// Stand-in for UnityEngine.Animator and AnimatorStateInfo (Unity animation): parameters and the played state kept, no clips.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        /// <summary>Seconds of the state's clip: 0, as there are no clips here.</summary>
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        [NonSerialized] readonly Dictionary<int, (int hash, float time)> layers = new Dictionary<int, (int, float)>();

        public float speed { get; set; } = 1f;

        /// <summary>CRC-32 of the UTF-8 name, the same number for the same name every run.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        /// <summary>With no state machine to use it up, a trigger stays set until ResetTrigger.</summary>
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void ResetTrigger(string name) => parameters.Remove(StringToHash(name));
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        /// <summary>A bool parameter, or whether a trigger is set.</summary>
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b;

        /// <summary>Enters the state on the layer (-1: layer 0) at normalizedTime (negative infinity: from the start).</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            layers[Math.Max(layer, 0)] = (stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        /// <summary>The state last played on the layer (hash 0 if none).</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            layers.TryGetValue(layerIndex, out var state);
            return new AnimatorStateInfo { fullPathHash = state.hash, shortNameHash = state.hash, normalizedTime = state.time };
        }
    }
}
