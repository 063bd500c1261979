using System.IO;
using System.Xml.Serialization;
using UnityEngine;

// Starts the example's host on a fresh save folder and reads what the game shows and saves.
static class Game
{
    public static Host Start()
    {
        return new Host(Directory.CreateTempSubdirectory().FullName);
    }

    public static FighterProfile Saved()
    {
        using (Stream stream = File.OpenRead(Path.Combine(Application.persistentDataPath, "PlayerSave.xml")))
        {
            return (FighterProfile)new XmlSerializer(typeof(FighterProfile)).Deserialize(stream);
        }
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
