/*
 * Holds one tenant's client id, client secret and enabled flag, and orders entries by tenant name,
 * then client id, then client secret, so the enabled flag plays no part in sorting.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Net2SrvBase;
using log4net;

namespace AccessService {
    public class CatalogEntry : IComparable<CatalogEntry> {
        private string tenantName;
        private string clientId;
        private string clientSecret;
        private Boolean isEnabled;

        public string TenantName {
            get { return tenantName; }
            set { tenantName = value; }
        }

        public string ClientId {
            get { return clientId; }
            set { clientId = value; }
        }

        public string ClientSecret {
            get { return clientSecret; }
            set { clientSecret = value; }
        }

        public Boolean IsEnabled {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// Each later key is compared only on a tie, using culture-sensitive string comparison. For
        /// example, tenant "a" with client "x" against tenant "a" with client "y" is decided by
        /// client id and gives a negative result. Other must be non-null.
        /// </summary>
        public int CompareTo(CatalogEntry other) {
            int result = TenantName.CompareTo(other.TenantName);
            if(result == 0) {
                result = ClientId.CompareTo(other.ClientId);
                if(result == 0) {
                    result = ClientSecret.CompareTo(other.ClientSecret);
                }
            }
            return result;
        }
    }
}
