using System;

namespace SMLERPControl
{
    /// <summary>A picture as stored (the file's bytes), read by _getImageData.</summary>
    public class _fenbetoImage
    {
        private byte[] _data;

        public _fenbetoImage(byte[] data)
        {
            this._data = data ?? new byte[0];
        }

        /// <summary>The picture's bytes in base64 ("" for no picture).</summary>
        public string getImageBase64()
        {
            return (this._data == null) ? "" : Convert.ToBase64String(this._data);
        }

        /// <summary>Lets go of the picture's bytes.</summary>
        public void _dispose()
        {
            this._data = null;
        }
    }
}
