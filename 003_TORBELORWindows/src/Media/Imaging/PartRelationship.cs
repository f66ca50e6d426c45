/*
 * Holds the id, relationship type and target of one entry in a .rels part; a hyperlink type is
 * later written with an external target mode.
 */
namespace TORBELOR.Windows.Media.Imaging
{
    internal class PartRelationship
    {
        public PartRelationship() { }

        public PartRelationship(string id, string type, string target)
        {
            ID = id;
            Type = type;
            Target = target;
        }

        public string ID { get; set; }

        public string Type { get; set; }

        public string Target { get; set; }
    }
}
