/*
 * Links a field item to an AttrPropertyExtension, which can point to one of four Azure attribute
 * sources: a user attribute, a schema extension, an application extension attribute or a security
 * attribute set. Nothing limits it to one, so ToString, GetFullString and IsSame each pick the
 * first non-null source in their own order. ToString tries the application extension first for a
 * readable label, whereas FullString and IsSame start with the user attribute. Clone calls each
 * present part's own Clone.
 */
using System;
using AzureADXS.AzureDAOs;
using AttributeInfo = App.Admin.TextItem;

namespace Net2AzureSyncServerMgr.DAOs
{
    public class AttributeNet2FieldInfo
    {
        public AttributeInfo FieldItem { get; set; }
        /// <summary>
        /// Starts as an empty extension, so a new instance never has a null AttrPropertyExt unless
        /// one is assigned.
        /// </summary>
        public AttrPropertyExtension AttrPropertyExt { get; set; } = new AttrPropertyExtension();       
    }


    public class AttrPropertyExtension 
    {   
        public AzureUserAttributes UserAttribute { get; set; }
        public SchemaExtension SchemaExtension { get; set; }
        public ApplicationExtensionAttribute AppExtAttribute { get; set; }        
        public SecurityAttributeSet SecurityAttribute { get; set; }

        public bool HasContent
        {
            get
            {
                return (UserAttribute != null || SchemaExtension != null || AppExtAttribute != null || SecurityAttribute != null);
            }
        }

        public string FullString
        {
            get
            {
                return GetFullString();
            }
        }

        public override string ToString()
        {
            // Placeholder when nothing is set, or when the set parts that need a name have an
            // empty one; a schema extension is used even without such a check.
            string retVal = "[<Not used>]";

            if (AppExtAttribute != null && !string.IsNullOrEmpty(AppExtAttribute.AttributeName))
            {
                retVal = AppExtAttribute.AttributeName;
            }
            else if (UserAttribute != null && !string.IsNullOrEmpty(UserAttribute.Name))
            {
                retVal = UserAttribute.FullString;
            }
            else if (SchemaExtension != null)
            {
                retVal = SchemaExtension.FullString;
            }
            else if (SecurityAttribute != null && !string.IsNullOrEmpty(SecurityAttribute.Name))
            {
                retVal = SecurityAttribute.FullAttributeName;
            }

            return retVal;
        }


        public AttrPropertyExtension Clone()
        {
            AttrPropertyExtension newAPE = new AttrPropertyExtension();
            if (AppExtAttribute != null)
            {
                newAPE.AppExtAttribute = AppExtAttribute.Clone();
            }

            if (UserAttribute != null)
            {
                newAPE.UserAttribute = UserAttribute.Clone();
            }

            if (SchemaExtension != null)
            {
                newAPE.SchemaExtension = SchemaExtension.Clone();
            }

            if (SecurityAttribute != null)
            {
                newAPE.SecurityAttribute = SecurityAttribute.Clone();
            }

            return newAPE;
        }

        private string GetFullString()
        {
            // Unlike ToString, no source set gives an empty string rather than the placeholder.
            string fullStr = "";
            if (UserAttribute != null && !string.IsNullOrEmpty(UserAttribute.Name))
            {
                fullStr = UserAttribute.FullString;
            }
            else if (SchemaExtension != null)
            {
                fullStr = SchemaExtension.FullString;
            }
            else if (AppExtAttribute != null)
            {
                fullStr = AppExtAttribute.FullAttributeName;
            }
            else if (SecurityAttribute != null)
            {
                fullStr = SecurityAttribute.FullAttributeName;
            }

            return fullStr;
        }

        //I---------------------------------Interface---------------------------------I

        public bool IsSame(AttrPropertyExtension otherAPE)
        {
            // otherAPE must not be null, since every path reads one of its members. Only the first
            // kind set on both sides is compared, so this holding only a user attribute and other
            // holding only an application extension falls through every branch and gives false.
            bool retVal = false;

            if (UserAttribute != null && otherAPE.UserAttribute != null)
            {
                retVal = this.UserAttribute.FullString.Equals(otherAPE.UserAttribute.FullString);
            }
            else if (SchemaExtension != null && otherAPE.SchemaExtension != null)
            {
                retVal = this.SchemaExtension.FullString.Equals(otherAPE.SchemaExtension.FullString);
            }
            else if (AppExtAttribute != null && otherAPE.AppExtAttribute != null)
            {
                retVal = this.AppExtAttribute.FullAttributeName.Equals(otherAPE.AppExtAttribute.FullAttributeName);
            }
            else if (SecurityAttribute != null && otherAPE.SecurityAttribute != null)
            {
                retVal = this.SecurityAttribute.FullAttributeName.Equals(otherAPE.SecurityAttribute.FullAttributeName);
            }
            else if (UserAttribute == null &&
                    otherAPE.UserAttribute == null &&
                    AppExtAttribute == null &&
                    otherAPE.AppExtAttribute == null &&
                    SchemaExtension == null &&
                    otherAPE.SchemaExtension == null &&
                    SecurityAttribute == null &&
                    otherAPE.SecurityAttribute == null)
            {
                retVal = true;  // [<Not used>] on both sides
            }

            return retVal;
        }
    }
}
