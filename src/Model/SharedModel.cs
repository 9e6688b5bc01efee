/*
 * Static holder for the settings object and its file path, loaded the first time any member is
 * touched.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Threading;

namespace EyeCareApp.Model
{
    static class SharedModel
    { 
        public static string filePath;
        public static SaveFile saveFile;
        public static ushort currentBrightness = 0;
        public static ushort currentcolorTep = 0;

        static SharedModel()
        {
            filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\EyeCareApp\\config.dat";
            // saveFile must be set before the load and save below, because SerilizeLocalData reads
            // its values from this field.
            saveFile = new SaveFile(filePath);
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\EyeCareApp"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\EyeCareApp");
            }
            // A missing or unreadable file is replaced by one holding the current defaults. A
            // successful load swaps saveFile for the loaded instance.
            if(!File.Exists(filePath) || !saveFile.DeserializeLocalData(filePath))
            {
                saveFile.SerilizeLocalData(filePath);
            }
        }
    }
}
