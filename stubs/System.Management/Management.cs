// Stand-in for Windows' WMI (System.Management) where the OS is not Windows, with only what Com
// uses. The Plug and Play entities come from the file named by WMI_PNP_ENTITIES: one a line,
// DeviceID, Caption and Description separated by tabs. With no variable, there are none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName];
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Lists the entities whose DeviceID begins with the prefix of the query's
        /// "DeviceID Like '...%'", compared without case as WMI does.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            var found = new List<ManagementBaseObject>();
            string path = Environment.GetEnvironmentVariable("WMI_PNP_ENTITIES");
            Match like = Regex.Match(query, @"DeviceID\s+Like\s+'([^%']*)%'", RegexOptions.IgnoreCase);
            if (string.IsNullOrEmpty(path))
            {
                return new ManagementObjectCollection(found);
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split('\t');
                if (fields.Length != 3)
                {
                    continue;
                }
                if (like.Success && !fields[0].StartsWith(like.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                found.Add(new ManagementBaseObject(new Dictionary<string, object>
                {
                    { "DeviceID", fields[0] },
                    { "Caption", fields[1] },
                    { "Description", fields[2] },
                }));
            }
            return new ManagementObjectCollection(found);
        }

        public void Dispose()
        {
        }
    }
}
