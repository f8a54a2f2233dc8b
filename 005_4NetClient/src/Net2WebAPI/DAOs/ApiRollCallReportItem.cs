/*
 * Describes one person in a roll call report: the user, their last known position and access time,
 * their names and phone number, where they mustered, and who marked them safe.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiRollCallReportItem
    {
        [JsonProperty("userId")]
        public int? UserID { get; set; }
        [JsonProperty("lastKnownPosition")]
        public string LastKnownPosition { get; set; }
        /// <summary>
        /// ID holds the value of the lastAccessTime key as a nullable DateTime, and Surname reads
        /// the lastName key.
        /// </summary>
        [JsonProperty("lastAccessTime")]
        public DateTime? ID { get; set; }
        [JsonProperty("firstName")]
        public string FirstName { get; set; }
        [JsonProperty("lastName")]
        public string Surname { get; set; }
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("musteredAt")]
        public string MusteredAt { get; set; }
        /// <summary>
        /// MarkedSafeBy is a list of ApiNameId entries and stays null if the key is absent.
        /// </summary>
        [JsonProperty("markedSafeBy")]
        public List<ApiNameId> MarkedSafeBy { get; set; }
    }
}
