/*
 * Stores one settings type T as an indented JSON file at Path.Combine(path, fileName). By default
 * the file is T's class name plus .json in the current directory, and the chained setters change
 * that location. Read gives null when the file is missing.
 */
using System.IO;
using Newtonsoft.Json;

namespace AppNetConfiguration.Providers
{
    // Настройки в JSON-файле
    public class JsonConfigProvider<T> : IConfigProvider where T : AppNetConfig
    {
        private string path = string.Empty;
        private string fileName = typeof(T).Name + ".json";

        public JsonConfigProvider<T> SetPath(string path)
        {
            this.path = path;
            return this;
        }

        public JsonConfigProvider<T> SetFileName(string fileName)
        {
            this.fileName = fileName;
            return this;
        }

        private string FilePath => Path.Combine(path, fileName);

        public AppNetConfig Read()
        {
            if (!File.Exists(FilePath))
                return null;

            return JsonConvert.DeserializeObject<T>(File.ReadAllText(FilePath));
        }

        public void Write(AppNetConfig config)
        {
            // Path.Combine with an empty path gives just the file name, and
            // Directory.CreateDirectory rejects an empty string, so a folder is created only when
            // a path has been set.
            if (path.Length > 0)
                Directory.CreateDirectory(path);

            File.WriteAllText(FilePath, JsonConvert.SerializeObject(config, Formatting.Indented));
        }
    }
}
