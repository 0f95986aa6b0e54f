// Stand-in for the Android plugin com.uap.gamedatacleaner.DataCleaner, reached through
// AndroidJavaObject: it does the real work on this machine, emptying the game's data folder.
using System.IO;

namespace com.uap.gamedatacleaner
{
    /// <summary>
    /// Очистка сохранённых данных игры
    /// </summary>
    public class DataCleaner
    {
        /// <summary>
        /// Папка данных игры
        /// </summary>
        public static string DataPath = "gamedata";

        /// <summary>
        /// Удалить всё внутри папки данных, оставив саму папку
        /// </summary>
        public void Clean()
        {
            var folder = new DirectoryInfo(DataPath);
            if (!folder.Exists)
            {
                return;
            }
            foreach (var file in folder.GetFiles())
            {
                file.Delete();
            }
            foreach (var subfolder in folder.GetDirectories())
            {
                subfolder.Delete(true);
            }
        }
    }
}
