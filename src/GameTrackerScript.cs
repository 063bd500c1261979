/*
 * Keeps one tracker alive across scenes and holds the player profile in a static field. The
 * profile is read from an XML save file and written back on request. On first run, Start creates a
 * default profile and saves it before loading, so Load always finds a file.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

public class GameTrackerScript : MonoBehaviour
{
    public static GameTrackerScript gcInstance;

    public static FighterProfile playerFighter;

    private string fileName;

    private void Awake()
    {
        if (gcInstance == null)
        {
            gcInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second tracker from a reloaded scene is destroyed, so the static instance stays
            // the first one.
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // The save file lies inside the persistent data folder.
        fileName = Path.Combine(Application.persistentDataPath, "PlayerSave.xml");

        if (!File.Exists(fileName))
        {
            playerFighter = new FighterProfile();
            Save();
        }

        Load();
    }

    // Saves an XML file
    public void Save()
    {
        // FileMode.Create overwrites any earlier save.
        Stream stream = File.Open(fileName, FileMode.Create);
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(FighterProfile));
        xmlSerializer.Serialize(stream, playerFighter);
        stream.Close();
    }

    // Opens the XML file and sets the player fighter stats
    public void Load()
    {
        using Stream stream = File.Open(fileName, FileMode.Open);
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(FighterProfile));
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // DTDs are ignored and no resolver is set, so the reader fetches no external content.
        readerSettings.DtdProcessing = DtdProcessing.Ignore;
        readerSettings.XmlResolver = null;
        using XmlReader reader = XmlReader.Create(stream, readerSettings);
        playerFighter = xmlSerializer.Deserialize(reader) as FighterProfile;
        reader.Close();
        stream.Close();
    }
}
