namespace Net2CountedAccessMgr.Resources
{
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Lang
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Lang()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Net2CountedAccessMgr.Resources.Lang", typeof(Lang).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string counterDoors
        {
            get
            {
                return ResourceManager.GetString("counterDoors", resourceCulture);
            }
        }

        internal static string counterSettings
        {
            get
            {
                return ResourceManager.GetString("counterSettings", resourceCulture);
            }
        }

        internal static string counterSettingsHdr
        {
            get
            {
                return ResourceManager.GetString("counterSettingsHdr", resourceCulture);
            }
        }

        internal static string countOnExit
        {
            get
            {
                return ResourceManager.GetString("countOnExit", resourceCulture);
            }
        }

        internal static string fallbackAL
        {
            get
            {
                return ResourceManager.GetString("fallbackAL", resourceCulture);
            }
        }

        internal static string ttCounterDoor
        {
            get
            {
                return ResourceManager.GetString("ttCounterDoor", resourceCulture);
            }
        }

        internal static string ttCountOnExit
        {
            get
            {
                return ResourceManager.GetString("ttCountOnExit", resourceCulture);
            }
        }

        internal static string ttFallback
        {
            get
            {
                return ResourceManager.GetString("ttFallback", resourceCulture);
            }
        }

        internal static string ttUserField
        {
            get
            {
                return ResourceManager.GetString("ttUserField", resourceCulture);
            }
        }

        internal static string userCounterField
        {
            get
            {
                return ResourceManager.GetString("userCounterField", resourceCulture);
            }
        }
    }
}
