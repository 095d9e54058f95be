/*
 * Loads a PublishingPlatform from the binary PlatformConfig resource when the object wakes and
 * keeps the object alive across scene loads. The result goes in a static field that any script can
 * read once Awake has run.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
public class PublishSettingsController : MonoBehaviour 
{
	
	public static PublishingPlatform publishingPlatform;
	
	
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		
		
		DeserializePlatformConfig();
	}
	
	private void DeserializePlatformConfig()
	{
		var platformConfigAsset  = (TextAsset)Resources.Load("PlatformConfig");
		if (platformConfigAsset)
		{
			Stream stream = new MemoryStream(platformConfigAsset.bytes);
			var bFormatter = new BinaryFormatter();
			
			// Only reached when the resource exists; otherwise the static field is left unchanged
			// and only an error is logged.
			publishingPlatform = (PublishingPlatform)bFormatter.Deserialize(stream);
			
			stream.Close();
			Debug.Log("PublishSettingsController Loaded!!");
		}
		else
		{
			Debug.LogError("PlatformConfig.bytes not found");
	   }
	   
		
	}
}
