/*
 * Stores high scores as XML in a storage container. SaveGameData wraps the score list, and
 * SaveGameManager keeps the device and the open container in static fields.
 * LoadOrCreateNewSaveGame must therefore run first: it records the device, opens the container,
 * and either writes default scores or calls LoadGame, which reads from that container. SaveGame
 * opens its own container on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace firefly
{
    [Serializable]
    public class SaveGameData
    {
        public List<HighScoreEntry> HighScores;

        public SaveGameData()
        {
            HighScores = new List<HighScoreEntry>();
            // InitializeSaveData reads this capacity as the number of default entries to create,
            // 45.
            HighScores.Capacity = 45;
        }
    }      

    public static class SaveGameManager
    {
        static string saveFileName = "all_user_scores_local.dat"; 
        static string message = string.Empty;

        static MessageBoxScreen noDeviceMessageBox = new MessageBoxScreen("");

        public static StorageDevice storageDevice;
        public static StorageContainer container;
          
        public static SaveGameData LoadOrCreateNewSaveGame(StorageDevice device)
        {
            storageDevice = device;            
            if (container != null) 
                container.Dispose();
            
            //Open a storage container
            container = device.OpenContainer("Ava the Firefly");
            string filename = Path.Combine(container.Path, saveFileName);
            SaveGameData data = new SaveGameData();

            // On first run the 45 default scores are written and returned, and the container is
            // disposed here because LoadGame, which would dispose it, is not called.
            if (!File.Exists(filename))
            {
                InitializeSaveData(data);
                //Create the file        
                using (FileStream stream = File.Open(filename, FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    serializer.Serialize(stream, data);
                }

                container.Dispose();
                return data;
            }
            else
            {
                return LoadGame();
            }                
        }

        /// <summary>
        /// Needs an open container. Returns empty data if the file is missing. The stream and the
        /// container are closed even when the file cannot be read.
        /// </summary>
        public static SaveGameData LoadGame()
        {
            //Get the path of the save game 
            string filename = Path.Combine(container.Path, saveFileName);

            if (!File.Exists(filename))
                return new SaveGameData();

            //Open the file  
            FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));

            try
            {
                //Read the data from the file      
                return (SaveGameData)serializer.Deserialize(stream);
            }
            finally
            {
                stream.Close();
                container.Dispose();       
            }
        }

        public static SaveGameData SaveGame(SaveGameData data, ScreenManager screenManager)
        {
            
            // storageDevice is set only by LoadOrCreateNewSaveGame, so that method must have run
            // before saving.
            if (storageDevice.IsConnected)
            {
                //Open a storage container
                using (StorageContainer theContainer = storageDevice.OpenContainer("Ava the Firefly"))
                {
                    string filename = Path.Combine(theContainer.Path, saveFileName);
                    //Create the file        
                    using (FileStream stream = File.Open(filename, FileMode.Create))
                    {
                        //Convert the object to XML data and put it in the stream        
                        XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                        serializer.Serialize(stream, data);
                    }
                }
            }
            else
            {
                // When the device is gone, nothing is written; a message box screen is queued and
                // the same data is returned unchanged.
                message = "Lost connection to storage device! Score will not be saved!";
                noDeviceMessageBox = new MessageBoxScreen(message, true,false);
                screenManager.AddScreen(noDeviceMessageBox);
            }
            return data;
        }

        public static void InitializeSaveData(SaveGameData data)
        {
            for (int i = 0; i < data.HighScores.Capacity; i++)
            {                                       
                // Needs defaultScoreNames to hold at least 45 names; scores fall by 237 per rank,
                // from 12500 down to 2072 for the 45th.
                data.HighScores.Add(new HighScoreEntry(GameProperties.defaultScoreNames[i], 12500 - (i * 237)));
            }            
        }
    }

}
