namespace TORBELOR.Windows.Controls {
    internal partial class Strings {

        /// <summary>
        ///   Looks up a localized string similar to Create new theme colors....
        /// </summary>
        internal static string Spreadsheet_Themes_CreateNewThemeColors {
            get {
                return ResourceManager.GetString("Spreadsheet_Themes_CreateNewThemeColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new theme fonts....
        /// </summary>
        internal static string Spreadsheet_Themes_CreateNewThemeFonts {
            get {
                return ResourceManager.GetString("Spreadsheet_Themes_CreateNewThemeFonts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        internal static string Spreadsheet_Themes_Custom{
            get {
                return ResourceManager.GetString("Spreadsheet_Themes_Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string Spreadsheet_Themes_Delete {
            get {
                return ResourceManager.GetString("Spreadsheet_Themes_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string Spreadsheet_Themes_Edit {
            get {
                return ResourceManager.GetString("Spreadsheet_Themes_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workbook.
        /// </summary>
        internal static string Spreadsheet_Workbook {
            get {
                return ResourceManager.GetString("Spreadsheet_Workbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start:.
        /// </summary>
        internal static string StartColon {
            get {
                return ResourceManager.GetString("StartColon", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start time.
        /// </summary>
        internal static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        internal static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tabbed document.
        /// </summary>
        internal static string Tabbed_document {
            get {
                return ResourceManager.GetString("Tabbed_document", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets a value that indicates the alignment of the first tab item in the first row of TabControl..
        /// </summary>
        internal static string TabControl_Align_Description{
            get {
                return ResourceManager.GetString("TabControl_Align_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets a value that indicates whether all rows in the tab control are proportionally sized..
        /// </summary>
        internal static string TabControl_AllTabsEqualHeight_Description {
            get {
                return ResourceManager.GetString("TabControl_AllTabsEqualHeight_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets the background opacity of the selected tab item.
        ///The value is in the 0-1 range..
        /// </summary>
        internal static string TabControl_BackgroundOpacity_Description {
            get {
                return ResourceManager.GetString("TabControl_BackgroundOpacity_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets the TabControl content DataTemplate..
        /// </summary>
        internal static string TabControl_ContentTemplate_Description {
            get {
                return ResourceManager.GetString("TabControl_ContentTemplate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot change selected header when IsAutomaticHeaderSelectionEnabled by SelectedIndex or SelectedItem.  Set IsAutomaticHeaderSelectionEnabled false before changing selection..
        /// </summary>
        internal static string TabControl_OnSelectedContentChanged_InvalidOperation {
            get {
                return ResourceManager.GetString("TabControl_OnSelectedContentChanged_InvalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot change selected header by SelectContentTemplate when IsAutomaticHeaderSelectionEnabled by SelectedIndex or SelectedItem.  Set IsAutomaticHeaderSelectionEnabled false before changing selection..
        /// </summary>
        internal static string TabControl_OnSelectedContentTemplateChanged_InvalidOperation {
            get {
                return ResourceManager.GetString("TabControl_OnSelectedContentTemplateChanged_InvalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets a value that indicates the Orientation of the TabControl..
        /// </summary>
        internal static string TabControl_Orientation_Description {
            get {
                return ResourceManager.GetString("TabControl_Orientation_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets a value that indicates the position of the selected tab item..
        /// </summary>
        internal static string TabControl_Position_Description {
            get {
                return ResourceManager.GetString("TabControl_Position_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets whether the active TabItem is allowed to move to top row..
        /// </summary>
        internal static string TabControl_ReorderTabRows_Description {
            get {
                return ResourceManager.GetString("TabControl_ReorderTabRows_Description", resourceCulture);
            }
        }
    }
}
