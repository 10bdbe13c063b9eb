/*
 * Two int-backed enums name three lens flare styles and a basic or complex tweak level; nothing
 * else is declared.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum LensflareStyle34 : int
    {
        Ghosting       = 0,
        Anamorphic     = 1,
        Combined       = 2,
    }

    public enum TweakMode34 : int
    {
        Basic       = 0,
        Complex     = 1,
    }
}
