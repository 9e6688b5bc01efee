/*
 * Holds the user's settings (language, default brightness and colour temperature, countdown length
 * and rest time) and stores them in a small binary file. Setting any property updates its backing
 * field and rewrites the whole file at once. DeserializeLocalData reads the file into a fresh
 * instance and installs it as SharedModel.saveFile. Writing always takes its values from
 * SharedModel.saveFile, so a save made through any other instance still records the shared
 * object's fields.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace EyeCareApp.Model
{
    [Serializable()]
    public class SaveFile
    {
        /// <summary>
        /// These are the defaults kept when no readable file exists. The loader assigns these
        /// fields directly, so no save happens per field.
        /// </summary>
        public CultureInfo _culture = new CultureInfo("zh-CN");
        public short _defultBrightness = 100;
        public ushort _defultCT = 6500;
        public int _countdownMin = 45;
        public int _countdownHour = 0;
        public int _restTime = 3;


        #region Data
        /// <summary>
        /// Set once in the constructor; every property setter saves to this path.
        /// </summary>
        private string filePath;
        public CultureInfo culture
        {
            get { return this._culture; }
            set
            {
                this._culture = value;
                SerilizeLocalData(filePath);
            }
        }
        public short defultBrightness
        {
            get { return this._defultBrightness; }
            set
            {
                this._defultBrightness = value;
                SerilizeLocalData(filePath);
            }
        }
        public ushort defultCT
        {
            get { return this._defultCT; }
            set
            {
                this._defultCT = value;
                SerilizeLocalData(filePath);
            }
        }
        public int countdownMin
        {
            get { return this._countdownMin; }
            set
            {
                this._countdownMin = value;
                SerilizeLocalData(filePath);
            }
        }
        public int countdownHour
        {
            get { return this._countdownHour; }
            set
            {
                this._countdownHour = value;
                SerilizeLocalData(filePath);
            }
        }
        public int restTime
        {
            get { return this._restTime; }
            set
            {
                this._restTime = value;
                SerilizeLocalData(filePath);
            }
        }

        #endregion

        public SaveFile(string filePath)
        {
            this.filePath = filePath;
        }

        public void SerilizeLocalData(string filePath)
        {
            // Any failure to open or write the file is swallowed, so callers get no sign that a
            // save did not happen.
            try
            {
                // The values written come from the shared instance, not from this one.
                SaveFile data = SharedModel.saveFile;
                using (BinaryWriter writer = new BinaryWriter(new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None)))
                {
                    // The order and types here must match the reads in DeserializeLocalData
                    // exactly: a string, then an Int16, a UInt16 and three Int32 values.
                    writer.Write(data._culture.Name);
                    writer.Write(data._defultBrightness);
                    writer.Write(data._defultCT);
                    writer.Write(data._countdownMin);
                    writer.Write(data._countdownHour);
                    writer.Write(data._restTime);
                }
            }
            catch (Exception)
            {
                
            }
        }

        public bool DeserializeLocalData(string filePath)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    // Everything is read into a new object first. A truncated file or an unknown
                    // culture name throws before SharedModel.saveFile is replaced, so the current
                    // settings stay in place and false is returned.
                    SaveFile loaded = new SaveFile(filePath);
                    loaded._culture = new CultureInfo(reader.ReadString());
                    loaded._defultBrightness = reader.ReadInt16();
                    loaded._defultCT = reader.ReadUInt16();
                    loaded._countdownMin = reader.ReadInt32();
                    loaded._countdownHour = reader.ReadInt32();
                    loaded._restTime = reader.ReadInt32();
                    SharedModel.saveFile = loaded;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
