/*
 * Holds a schema extension's ID, its description, the property names it offers and the one
 * property selected, if any. FullString joins ID and selection with a dot, so ID "extA" with
 * selection "code" gives "extA.code", while ToString gives only the ID. Clone fills a new list
 * with the same names, so adding to the copy's list leaves the original's unchanged.
 */
using System.Collections.Generic;

namespace Net2AzureSyncServerMgr.DAOs
{
    public class SchemaExtension
    {
        public string SelectedPropertyName { get; set; }
        public string ID { get; }
        public string Description { get; }
        public List<string> PropertyNames { get; } = new List<string>();

        public SchemaExtension(string description, string id)
        {
            SelectedPropertyName = null;
            ID = id;
            Description = description;
        }

        public void AddPropertyName(string propertyName)
        {
            PropertyNames.Add(propertyName);
        }

        public override string ToString()
        {
            return ID;
        }

        public string FullString
        {
            get
            {
                // A null or empty selection yields just the ID.
                if (!string.IsNullOrEmpty(SelectedPropertyName))
                {
                    return ID + "." + SelectedPropertyName;
                }

                return ID;
            }
        }

        public SchemaExtension Clone()
        {
            SchemaExtension newExt = new SchemaExtension(Description, ID);
            newExt.PropertyNames.AddRange(PropertyNames);
            if (SelectedPropertyName != null)
            {
                newExt.SelectedPropertyName = SelectedPropertyName;
            }

            return newExt;
        }
    }
}
