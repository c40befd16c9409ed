using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace MyLib
{
    /// <summary>
    /// The data files that MyLib carries inside itself (embedded resources under src/_resource).
    /// </summary>
    public static class _getStream
    {
        /// <summary>
        /// A reader of the embedded file named fileName (e.g. "viewTemplate.xml"); the name is
        /// matched without case against the end of the resource names.
        /// </summary>
        public static StreamReader _getDataStream(string fileName)
        {
            Assembly _assembly = typeof(_getStream).Assembly;
            foreach (string _resourceName in _assembly.GetManifestResourceNames())
            {
                if (_resourceName.Equals(fileName, StringComparison.OrdinalIgnoreCase) || _resourceName.EndsWith("." + fileName, StringComparison.OrdinalIgnoreCase))
                {
                    return new StreamReader(_assembly.GetManifestResourceStream(_resourceName), Encoding.UTF8);
                }
            }
            throw new FileNotFoundException("MyLib holds no data file " + fileName, fileName);
        }
    }
}
