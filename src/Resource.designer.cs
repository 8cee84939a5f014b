namespace AndroidP2PClient {
    
    
    /// <summary>
    ///  Aapt will generate this file for your application.
    ///   It contains references to all of the resource ids for your application
    /// </summary>
     [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {

        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues() {
        }

        /// <summary>
        /// An aapt generated inner class to define attributes
        /// </summary>
        public partial class Attribute {

            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute() {
            }
        }


        /// <summary>
        /// An aapt generated inner class to store "Drawable" info
        /// </summary>
        public partial class Drawable {

            // aapt resource value: 0x7f020000
            public const int Icon = 2130837504;

            // aapt resource value: 0x7f020001
            public const int NexSignsCytaren = 2130837505;

            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable() {
            }
        }


        /// <summary>
        /// An aapt generated inner class to store "Layout" info
        /// </summary>
        public partial class Layout {

            // aapt resource value: 0x7f030000
            public const int Main = 2130903040;

            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout() {
            }
        }


        /// <summary>
        /// An aapt generated inner class to store "String" info
        /// </summary>
        public partial class String {

            // aapt resource value: 0x7f040000
            public const int ApplicationName = 2130968576;

            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String() {
            }
        }
    }
}
