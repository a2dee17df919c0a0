// Replacement for the maker's MercatorIni library (served nowhere): reads and writes one .ini file,
// the parsing handed to the ini-parser-netstandard package.
using System.Text;
using IniParser;
using IniParser.Model;

namespace MercatorIni
{
    public class IniFile
    {
        private readonly string path;
        private readonly FileIniDataParser parser = new FileIniDataParser();

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>The key's value; "" when the section or key is absent.</summary>
        public string IniReadValue(string section, string key)
        {
            KeyDataCollection keys = parser.ReadFile(path, Encoding.UTF8)[section];
            return keys?[key] ?? "";
        }

        public void IniWriteValue(string section, string key, string value)
        {
            IniData data = parser.ReadFile(path, Encoding.UTF8);
            data.Sections.AddSection(section);
            data[section][key] = value;
            parser.WriteFile(path, data, Encoding.UTF8);
        }
    }
}
