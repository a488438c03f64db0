namespace SeamlessIE {
    
    
    /// <summary>
    ///   סוג מחלקה של משאב מחרוזת מקושרת וכו '.
    /// </summary>
    // מעמסה זו נוצרה באופן אוטומטי על ידי StronglyTypedResourceBuilder
    // מחלקה עם מילת מפתח כגון מנהל בניית הדיאגנוזה כלול מושאל.
    // ניתן לבצע ביטול על ידי מחיקת הקובץ .
    // to add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        /// <summary>
        ///   מחזיר את מנהל המשאבים במטמון המשמש במחלקה זו.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SeamlessIE.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   עוקף את תכונת המשאב של השרשור הנוכחי CurrentUICulture. השתמש בהגדרת מאפיין זה כדי לבצע ביטול
        ///   מחרוזת בדיקות משאב המקושרת באמצעות מחלקה מוקלדת חזקה זו.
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
        ///   חיפוש המשאב של סוג Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap green_header {
            get {
                object obj = ResourceManager.GetObject("green_header", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   חיפוש המשאב של סוג Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap green_header_envelope {
            get {
                object obj = ResourceManager.GetObject("green_header_envelope", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   חיפוש המשאב של סוג Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap green_header_envelope_rollover {
            get {
                object obj = ResourceManager.GetObject("green_header_envelope_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   חיפוש המשאב של סוג Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap green_header_logo {
            get {
                object obj = ResourceManager.GetObject("green_header_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   חיפוש המשאב של סוג Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap green_header_logo_rollover {
            get {
                object obj = ResourceManager.GetObject("green_header_logo_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   חיפוש המשאב של סוג Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap green_header_rollover {
            get {
                object obj = ResourceManager.GetObject("green_header_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
