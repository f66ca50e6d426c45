/*
 * Declares data entities whose properties can be read and written by name. Getters and setters
 * come in checked and NoCheck forms, and the NoCheck forms have optional case-insensitive
 * overloads. The interface also carries state flags, a view model link and a table name.
 */
namespace TORBELOR.WPF.Helper
{
    public interface IDataEntity
    {
        object GetValue(string PropertyName);

        void SetValue(string PropertyName, object Value);
        
        int TORBELOR_KBColor { get; set; }

        object GetValueNoCheck(string PropertyName);

        object GetValueNoCheck(string PropertyName, bool IgnoreCase);

        void SetValueNoCheck(string PropertyName, object Value);

        void SetValueNoCheck(string PropertyName, object Value, bool IgnoreCase);

        object ViewModel { get; set; }

        string TableName { get; set; }

        bool IsLoadData { get; set; }

        bool NoData { get; set; }

        bool HasChanges { get; set; }

        bool IsFormDataBase { get; set; }
    }
}
