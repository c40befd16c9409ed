namespace IxveNex.Properties {
    /// <summary>
    ///   The images of the part's tool bars (blank placeholders, see Resources.resx).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("IxveNex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap disk_blue {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("disk_blue", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("edit", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap error {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("error", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap exchange {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("exchange", resourceCulture)));
            }
        }
    }
}
