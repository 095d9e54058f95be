/// <summary>
/// The publishing settings that PublishSettingsController reads from Resources/PlatformConfig.bytes
/// with BinaryFormatter. No script reads a setting from it.
/// </summary>
[System.Serializable]
public class PublishingPlatform {
}
