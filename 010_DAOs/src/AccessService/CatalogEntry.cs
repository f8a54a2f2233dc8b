using System;
using System.Security.Cryptography.X509Certificates;
using Net2SrvBase;
using log4net;

namespace AccessService {
    public class CatalogEntry : IComparable<CatalogEntry> {
        private string title;
        private string section;
        private string code;
        private Boolean isEnabled;

        public string Title {
            get { return title; }
            set { title = value; }
        }

        public string Section {
            get { return section; }
            set { section = value; }
        }

        public string Code {
            get { return code; }
            set { code = value; }
        }

        public Boolean IsEnabled {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public int CompareTo(CatalogEntry other) {
            int result = Title.CompareTo(other.Title);
            if(result == 0) {
                result = Section.CompareTo(other.Section);
                if(result == 0) {
                    result = Code.CompareTo(other.Code);
                }
            }
            return result;
        }
    }
}
