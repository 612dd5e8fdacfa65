// Stand-in for System.Management (WMI), which works on Windows only: just the members that smart and
// ZabbixSmart call. It answers their WQL, SELECT * FROM <class> with an optional WHERE <property>="<value>",
// from the file <class>.txt in the folder that the environment variable STUB_DATA names: one instance
// a block of Name=Value lines, blocks parted by a blank line. Names and the WHERE comparison ignore case,
// as WMI's do; a value that reads as a whole number is a UInt32, any other a string.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        /// <summary>
        /// This stub ignores the scope, so every query reads the same data, whereas the real
        /// constructor queries that WMI namespace.
        /// </summary>
        public ManagementObjectSearcher(string scope, string query) : this(query)
        {
        }

        public ManagementObjectCollection Get()
        {
            Match wql = Regex.Match(query, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*""((?:[^""\\]|\\.)*)"")?\s*$", RegexOptions.IgnoreCase);
            if (!wql.Success) throw new ArgumentException("Invalid query: " + query);
            string file = Path.Combine(Environment.GetEnvironmentVariable("STUB_DATA") ?? ".", wql.Groups[1].Value + ".txt");
            string value = Regex.Replace(wql.Groups[3].Value, @"\\(.)", "$1");

            var found = new List<ManagementObject>();
            ManagementObject instance = null;
            foreach (string line in File.ReadAllLines(file).Append(""))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    instance = instance ?? new ManagementObject();
                    instance.Properties.Add(new PropertyData(line.Substring(0, equals), line.Substring(equals + 1)));
                }
                else if (line.Trim() == "" && instance != null)
                {
                    if (!wql.Groups[2].Success || string.Equals(Convert.ToString(instance.Properties[wql.Groups[2].Value].Value), value, StringComparison.OrdinalIgnoreCase))
                    {
                        found.Add(instance);
                    }
                    instance = null;
                }
            }
            return new ManagementObjectCollection(found);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class PropertyDataCollection : IEnumerable
    {
        List<PropertyData> properties = new List<PropertyData>();

        public PropertyData this[string propertyName]
        {
            get
            {
                // This stub throws KeyNotFoundException for an unknown name, whereas the real
                // collection throws ManagementException.
                return properties.Find(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                    ?? throw new KeyNotFoundException("Not found: " + propertyName);
            }
        }

        internal void Add(PropertyData property)
        {
            properties.Add(property);
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, string text)
        {
            Name = name;
            uint number;
            Value = uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out number) ? number : (object)text;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
