// Stand-in for the Unity engine (UnityEngine): quality and render settings, system info and the audio listener; the values set are kept and read back.
using System;

namespace UnityEngine {

public enum AnisotropicFiltering { Enable = 1, ForceEnable = 2 }
public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }
public enum ShadowProjection { CloseFit, StableFit }

public static class QualitySettings {
	public static AnisotropicFiltering anisotropicFiltering;
	public static int antiAliasing;
	public static BlendWeights blendWeights;
	public static int masterTextureLimit;
	public static int particleRaycastBudget;
	public static int pixelLightCount;
	public static int shadowCascades;
	public static float shadowDistance;
	public static ShadowProjection shadowProjection;
	public static bool softVegetation;
	public static int vSyncCount;

	static QualitySettings() { Reset(); }

	/// <summary>
	/// SetQualityLevel does nothing in this stub, so every QualitySettings field keeps its value;
	/// Unity switches to that quality level and applies its settings.
	/// </summary>
	public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }

	// Unity's defaults for a new project ("Good" level).
	internal static void Reset() {
		anisotropicFiltering = AnisotropicFiltering.Enable;
		antiAliasing = 0;
		blendWeights = BlendWeights.TwoBones;
		masterTextureLimit = 0;
		particleRaycastBudget = 256;
		pixelLightCount = 2;
		shadowCascades = 2;
		shadowDistance = 40;
		shadowProjection = ShadowProjection.StableFit;
		softVegetation = false;
		vSyncCount = 1;
	}
}

public static class RenderSettings {
	public static float fogDensity;

	static RenderSettings() { Reset(); }

	internal static void Reset() {
		fogDensity = 0.01f;
	}
}

public static class SystemInfo {
	public static int processorCount { get { return EngineCore.processorCount; } }
	// In MB.
	public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	public static int graphicsMemorySize { get { return EngineCore.graphicsMemorySize; } }
}

public class AudioListener : Behaviour {
	public static bool pause;

	internal static void Reset() {
		pause = false;
	}
}

}
