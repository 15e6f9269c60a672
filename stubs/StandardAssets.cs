// Stand-in for Unity's Standard Assets: CrossPlatformInput's input manager, whose buttons and axes
// the host sets as the touch controls do; the third-person character's two scripts; and the
// ImageEffects namespace.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        // The frame in which each held button went down.
        static readonly Dictionary<string, int> held = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButton(string name) => held.ContainsKey(name);
        public static bool GetButtonDown(string name) => held.TryGetValue(name, out int frame) && frame == Time.frameCount;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

        public static void SetButtonDown(string name) => held.TryAdd(name, Time.frameCount + 1);
        public static void SetButtonUp(string name) => held.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Reset()
        {
            held.Clear();
            axes.Clear();
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    // Only the namespace is used; a namespace exists through a type.
    internal static class Placeholder
    {
    }
}

public class ThirdPersonUserControl : MonoBehaviour
{
    public bool takeHorizontalInput = true;
}

public class ThirdPersonCharacter : MonoBehaviour
{
}
