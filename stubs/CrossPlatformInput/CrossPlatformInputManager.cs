// Small replacement for the CrossPlatformInput standard asset (not the asset itself): the on-screen
// stick sets a virtual axis, and GetAxis gives what it last set, 0 when nothing did.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> virtualAxes = new Dictionary<string, float>();

        public static float GetAxis(string name) => virtualAxes.TryGetValue(name, out float value) ? value : 0f;

        // What the on-screen stick does; the host (example, tests) plays the stick with it.
        public static void SetAxis(string name, float value) => virtualAxes[name] = value;
    }
}
