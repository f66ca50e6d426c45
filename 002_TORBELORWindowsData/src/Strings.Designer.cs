namespace TORBELOR.Windows.Data {
    using System.Globalization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Strings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TORBELOR.Windows.Data.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }


        internal static string AppearanceCategory {
            get {
                return ResourceManager.GetString("AppearanceCategory", resourceCulture);
            }
        }
        

        internal static string BehaviorCategory {
            get {
                return ResourceManager.GetString("BehaviorCategory", resourceCulture);
            }
        }

        
        internal static string BrushesCategory {
            get {
                return ResourceManager.GetString("BrushesCategory", resourceCulture);
            }
        }
        

        internal static string CommonCategory {
            get {
                return ResourceManager.GetString("CommonCategory", resourceCulture);
            }
        }

        
        internal static string ContentCategory {
            get {
                return ResourceManager.GetString("ContentCategory", resourceCulture);
            }
        }

        
        internal static string FakeProperty {
            get {
                return ResourceManager.GetString("FakeProperty", resourceCulture);
            }
        }

        
        internal static string ItemsSourceInUse {
            get {
                return ResourceManager.GetString("ItemsSourceInUse", resourceCulture);
            }
        }

        
        internal static string LayoutCategory {
            get {
                return ResourceManager.GetString("LayoutCategory", resourceCulture);
            }
        }

        
        internal static string MiscCategory {
            get {
                return ResourceManager.GetString("MiscCategory", resourceCulture);
            }
        }

        
        internal static string ObservableCollectionReentrancyNotAllowed {
            get {
                return ResourceManager.GetString("ObservableCollectionReentrancyNotAllowed", resourceCulture);
            }
        }

        
        internal static string RepeatedGroupDescriptionNotAllowed {
            get {
                return ResourceManager.GetString("RepeatedGroupDescriptionNotAllowed", resourceCulture);
            }
        }

        
        internal static string TextCategory {
            get {
                return ResourceManager.GetString("TextCategory", resourceCulture);
            }
        }

        
        internal static string TransformCategory {
            get {
                return ResourceManager.GetString("TransformCategory", resourceCulture);
            }
        }
    }
}
