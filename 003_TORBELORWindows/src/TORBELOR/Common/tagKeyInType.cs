/*
 * Key entry modes for input fields, with fixed numbers 0 to 5.
 */
namespace TORBELOR.Common
{
    /// <summary>
    /// Values are explicit, so stored numbers keep their meaning if members are reordered.
    /// </summary>
    public enum tagKeyInType
    {
        KT_InsertReadOnly = 0,      // Normal F4 CSIsEditable, Can be Modified when F4 CSStateAdding
        KT_Normal = 1,              // Normal F4 CSIsEditable
        KT_ReadOnly = 2,        // Normal F4 CSIsEditable Can Never be Modified
        KT_UpdateReadOnly = 3,  // Normal F4 CSIsEditable, Can be Modified when F4 CSStateAdding
        KT_Locked = 4,          // Normal F4 CSIsEditable, Cannot be Modified ever !
        KT_SelectOnly = 5,       // Input Forms With Key setup as Code and in External Form a Select Radio button
    }
}
