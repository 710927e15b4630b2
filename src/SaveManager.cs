/*
 * Keeps the player save as XML in the persistent data folder with one backup copy. Awake builds
 * both paths, so every other call must come after it. Each save moves the current file to the
 * backup name and then writes a fresh main file; loading reads the main file, or the newest .xml
 * in the folder when it is missing. LoadPlayerBackup restores from the oldest .xml, and the byte
 * methods convert PlayerData to and from XML in memory.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    string playerPath = string.Empty;
    string backupPath = string.Empty;

    private void Awake()
    {
        playerPath = Application.persistentDataPath + "/playerdata.xml";
        backupPath = Application.persistentDataPath + "/playerdatabackup.xml";
    }

    /// <summary>
    /// Rotates the main file into the backup slot; the old backup is deleted first because
    /// File.Move throws when the target exists. With no main file, the backup is left as it is.
    /// </summary>
    private void MoveSaveFiles()
    {
        if (File.Exists(playerPath))
        {
            if (File.Exists(backupPath))
            {
                File.Delete(backupPath);
            }
            File.Move(playerPath, backupPath);
        }
    }

    public void SavePlayer(PlayerData pd)
    {
        // Must run before the stream opens, because FileMode.Create would truncate the current
        // save before it could become the backup.
        MoveSaveFiles();

        XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
        using (FileStream stream = new FileStream(playerPath, FileMode.Create))
        {
            serializer.Serialize(stream, pd);
            stream.Close();
        }
    }

    public byte[] GetPlayerBytes(PlayerData pd)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
        // ToArray copies the whole buffer whatever the stream position is, so no rewind is needed
        // after Serialize.
        MemoryStream mS = new MemoryStream();
        
        serializer.Serialize(mS, pd);
        return mS.ToArray();
    }

    public PlayerData LoadPlayer()
    {
        string path = playerPath;
        if (System.IO.File.Exists(playerPath))
        {
            path = playerPath;
        }
        else
        {
            // Without a main file, any .xml in the folder can be picked, the backup included,
            // whichever was written last.
            path = GetPathOfNewestXML();
        }

        XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
        using (FileStream stream = new FileStream(path, FileMode.Open))
        {
            PlayerData pd = serializer.Deserialize(stream) as PlayerData;
            stream.Close();
            return pd;
        }
    }

    /// <summary>
    /// Picks the most recently written .xml; with no files present, files[0] throws.
    /// </summary>
    private string GetPathOfNewestXML()
    {
        DirectoryInfo directory = new DirectoryInfo(Application.persistentDataPath + "/");
        FileInfo[] files = directory.GetFiles("*.xml", SearchOption.TopDirectoryOnly);
        // Starting at MinValue lets the first file win at once; the strict comparison keeps the
        // earlier index on equal times.
        System.DateTime time = System.DateTime.MinValue;
        int num = 0;
        for(int i = 0; i < files.Length; i++)
        {
            if(files[i].LastWriteTimeUtc > time)
            {
                time = files[i].LastWriteTimeUtc;
                num = i;
            }
        }

        return files[num].FullName;
    }

    private string GetPathOfOldestXML()
    {
        DirectoryInfo directory = new DirectoryInfo(Application.persistentDataPath + "/");
        FileInfo[] files = directory.GetFiles("*.xml", SearchOption.TopDirectoryOnly);
        // Mirror of the newest search: MaxValue start, strict comparison so ties keep the earlier
        // index, and an empty folder throws at files[0].
        System.DateTime time = System.DateTime.MaxValue;
        int num = 0;
        for (int i = 0; i < files.Length; i++)
        {
            if (files[i].LastWriteTimeUtc < time)
            {
                time = files[i].LastWriteTimeUtc;
                num = i;
            }
        }

        return files[num].FullName;
    }

    /// <summary>
    /// Copies the chosen file over the main save first, so later loads read the restored data.
    /// When the chosen file is the main save, it is read where it is.
    /// </summary>
    public PlayerData LoadPlayerBackup()
    {
        // After a normal save the backup keeps the older write time, since File.Move preserves it,
        // while the main file is brand new, so with just those two files the backup is chosen.
        string path = GetPathOfOldestXML();
        // GetFullPath puts playerPath into the same absolute form as FileInfo.FullName so the two
        // can match.
        if (path != Path.GetFullPath(playerPath))
        {
            if (File.Exists(playerPath))
            { System.IO.File.Delete(playerPath); }
            // File.Copy without overwrite throws if the target exists, hence the delete just
            // before it.
            System.IO.File.Copy(path, playerPath);
        }

        XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
        using (FileStream stream = new FileStream(path, FileMode.Open))
        {
            PlayerData pd = serializer.Deserialize(stream) as PlayerData;
            stream.Close();
            return pd;
        }
    }

    public PlayerData GetPlayerDataFromBytes(byte [] bytes)
    {
        MemoryStream mS = new MemoryStream();
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
        // Writing leaves the position at the end, so the stream is rewound to 0 for the reader to
        // see any data.
        mS.Write(bytes, 0, bytes.Length);
        mS.Seek(0, SeekOrigin.Begin);

        XmlReaderSettings settings = new XmlReaderSettings();
        // A DOCTYPE in the bytes makes reading throw, and with no resolver the reader fetches no
        // external resources.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        using (XmlReader reader = XmlReader.Create(mS, settings))
        {
            PlayerData pD = (PlayerData)serializer.Deserialize(reader);
            return pD;
        }
    }

    public bool DataExists()
    {
        // Either file counts, since LoadPlayer falls back from a missing main file to the newest
        // .xml found.
        return File.Exists(playerPath) || File.Exists(backupPath);
    }

    /// <summary>
    /// Only these two files are removed; any other .xml in the folder remains and can still be
    /// chosen by the newest or oldest search.
    /// </summary>
    public void DeleteData()
    {
        if (File.Exists(playerPath))
        { System.IO.File.Delete(playerPath); }


        if (File.Exists(backupPath))
        { System.IO.File.Delete(backupPath); }

    }
}
