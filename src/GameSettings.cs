/*
 * Holds player options and the number of finished levels, stored as XML text under the PlayerPrefs
 * key "GameSettings". Save serializes the public fields, Load rebuilds them, and Apply pushes the
 * sound volume to the audio listener.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class GameSettings
{
	public float SoundVolume = 0.5f;
	public float GraphicsQuality = 0.5f;
	public float GameplayDifficulty = 0.5f;

	public int LevelFinished;
	
	public void Save()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(GameSettings));
    	StringWriter writer = new StringWriter();
    	serializer.Serialize(writer, this);
    	writer.Close();
		
		PlayerPrefs.SetString("GameSettings", writer.ToString()); 
	}
	
	public static GameSettings Load()
	{
		// Returns null when nothing is stored yet, so callers must supply their own defaults.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("GameSettings")))
			return null;
		
		XmlSerializer serializer = new XmlSerializer(typeof(GameSettings));
    	StringReader reader = new StringReader(PlayerPrefs.GetString("GameSettings"));
    	GameSettings ret = serializer.Deserialize(reader) as GameSettings;
		reader.Close();
		
		return ret;
	}
	
	public void Apply()
	{
		AudioListener.volume = SoundVolume;
	}
}
