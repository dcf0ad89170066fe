using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Pulsar
{
    /// <summary>
    /// Keeps the saved grooves (Game.noteData) and the options in one XML file on the storage
    /// device. Loading when there is no file yet leaves the defaults.
    /// </summary>
    public class StorageHandler
    {
        const string containerName = "Pulsar";
        const string fileName = "SaveData.xml";

        public class SaveData
        {
            public GameNoteData noteData;
            public float musicVolume;
        }

        XmlSerializer serializer = new XmlSerializer(typeof(SaveData));

        string GetSaveFilePath()
        {
            if (Game.storageDevice == null)
                Game.storageDevice = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(null, null));

            using (StorageContainer container = Game.storageDevice.OpenContainer(containerName))
                return Path.Combine(container.Path, fileName);
        }

        public void StartLoadData()
        {
            string path = GetSaveFilePath();
            if (!File.Exists(path))
                return;

            SaveData data;
            using (FileStream stream = File.OpenRead(path))
                data = (SaveData)serializer.Deserialize(stream);

            Game.noteData = data.noteData;
            Options.musicVolume = data.musicVolume;
        }

        public void StartSaveData()
        {
            SaveData data = new SaveData();
            data.noteData = Game.noteData;
            data.musicVolume = Options.musicVolume;

            using (FileStream stream = File.Create(GetSaveFilePath()))
                serializer.Serialize(stream, data);
        }

        /// <summary>
        /// Empties the slot in memory; the caller saves when the player leaves the slot list.
        /// </summary>
        public void DeleteGroove(int level, int slot)
        {
            SceneSaveSlotData slotData = Game.noteData.SceneNoteData[level].SaveSlotNoteData[slot];
            slotData.hasSavedData = false;
            for (int groove = 0; groove < slotData.GrooveNoteData.Length; groove++)
                slotData.GrooveNoteData[groove] = new GrooveNoteData();
        }
    }
}
