#pragma warning disable 1591

namespace ADSync.Config {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class Resources2 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::StringTables.StringPool.GetString557(), typeof(Resources2).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap01() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString558(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap02() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString559(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap03() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString560(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap04() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString561(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap05() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString562(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap06() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString563(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap07() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString564(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Icon ResourceIcon08() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString565(), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap09() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString566(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap10() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString89(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap11() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString567(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap12() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString568(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap13() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString569(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap ResourceBitmap14() {
            object obj = ResourceManager.GetObject(global::StringTables.StringPool.GetString570(), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
}
#pragma warning restore 1591
