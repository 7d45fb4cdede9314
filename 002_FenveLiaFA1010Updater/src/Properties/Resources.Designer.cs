namespace FenveLia.FA1010.Updater.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FenveLia.FA1010.Updater.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to |All Files(*.*)|*.*.
        /// </summary>
        internal static string AllFilesFilter {
            get {
                return ResourceManager.GetString("AllFilesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file name must begin with ".
        /// </summary>
        internal static string FileNameNotMatch_1 {
            get {
                return ResourceManager.GetString("FileNameNotMatch_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to "..
        /// </summary>
        internal static string FileNameNotMatch_2 {
            get {
                return ResourceManager.GetString("FileNameNotMatch_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file must be a Programmer Object File (.pof)..
        /// </summary>
        internal static string ExtentionNotMatch_POF {
            get {
                return ResourceManager.GetString("ExtentionNotMatch_POF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file must be an Application Image Script File (.ais)..
        /// </summary>
        internal static string ExtentionNotMatch_AIS {
            get {
                return ResourceManager.GetString("ExtentionNotMatch_AIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The update is complete. Restart the unit now?.
        /// </summary>
        internal static string RestartConfirm {
            get {
                return ResourceManager.GetString("RestartConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The unit finished writing too soon, so the update may have failed. Check the file and try again..
        /// </summary>
        internal static string UpdateTimeError {
            get {
                return ResourceManager.GetString("UpdateTimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The update is complete..
        /// </summary>
        internal static string UpdateComplete {
            get {
                return ResourceManager.GetString("UpdateComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The restart is complete..
        /// </summary>
        internal static string RestartComplete {
            get {
                return ResourceManager.GetString("RestartComplete", resourceCulture);
            }
        }
    }
}
