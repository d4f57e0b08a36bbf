using System.IO;

namespace CYSANIX.ComputerProperties.DriveSpaceFree
{
    // Пространство имён, подключаемое главным окном
    public static class DriveSpace
    {
        // Свободное место на диске, где лежит путь (байт)
        public static long Free(string path)
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).AvailableFreeSpace;
        }
    }
}
