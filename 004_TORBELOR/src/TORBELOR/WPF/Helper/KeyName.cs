/*
 * Pairs a key with a display name and an optional Tag object; ToString returns only the name, so
 * list controls show the name while code reads the key.
 */
namespace TORBELOR.WPF.Helper
{
    public class KeyName
    {
        public KeyName(string mKey, string mName)
        {
            Key = mKey;
            Name = mName;
        }
        public string Key { set; get; }

        public string Name { set; get; }
        
        public object Tag { set; get; }

        public override string ToString()
        {
            return string.Format("{0}", this.Name);
        }
    }
}
