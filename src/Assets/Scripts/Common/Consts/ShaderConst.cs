/*
 * Shader bundle names, shader paths, the tint property name, and a shader cache keyed by name. Add
 * registers a shader under its own name and replaces any earlier entry. Find checks that cache
 * first and otherwise calls Unity's Shader.Find.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShaderConst
{
    public const string BUNDLE_SCREEN_COLOR_MIX = "ScreenColorMix";
    public const string BUNDLE_EFFECT_GRAY = "EffectGray";
    public const string BUNDLE_UNLIT_TINT = "LightmapUnlitTint";
    public const string BUNDLE_2D_GRAY_SCALE = "GrayScale2D";
    public const string BUNDLE_UNLIT_GRAY_SCALE = "GrayScaleUnlit";
    public const string BUNDLE_TRANSPARENT_TINT = "UnlitTransTint";

    public const string SCREEN_COLOR_MIX = "WarHeros/ScreenColorMix";
    public const string EFFECT_GRAY = "WarHero/Effect/Gray";
    public const string UNLIT_TINT = "WarHero/Unlit (Color Tint)";
    public const string PARTICLE_TINT = "Particles/Additive";
    public const string GRAY_SCALE_2D = "WarHero/2D/GrayScale2D";
    public const string GRAY_SCALE_UNLIT = "WarHero/Unlit/GrayScaleUnlit";
    public const string UNLIT_TRANSPRENT_TINT = "WarHero/Unlit (Transparent Tint)";

    public const string PROPERTY_TINT_COLOR = "_Color";

    private static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

    public static void Add(Shader shader)
    {
        shaders[shader.name] = shader;
    }

    public static Shader Find(string shaderName)
    {
        // The key is the exact shader name, such as "WarHero/Effect/Gray". When neither the cache
        // nor Shader.Find knows the name, null is returned.
        return shaders.ContainsKey(shaderName) ? shaders[shaderName] : Shader.Find(shaderName);
    }
}
