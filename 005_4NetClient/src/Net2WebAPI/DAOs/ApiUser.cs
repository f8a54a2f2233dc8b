using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiUser
    {
        [JsonProperty("id")]
        public int? ID { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("middleName")]
        public string MiddleName { get; set; }

        [JsonProperty("surname")]
        public string Surname { get; set; }

        [JsonProperty("telephone")]
        public string Telephone { get; set; }

        [JsonProperty("extension")]
        public string Extension { get; set; }

        [JsonProperty("fax")]
        public string Fax { get; set; }

        [JsonProperty("pin")]
        public string PIN { get; set; }

        [JsonProperty("activateDate")]
        public DateTime? ActivateDate { get; set; }

        [JsonProperty("expiryDate")]
        public DateTime? ExpiryDate { get; set; }

        [JsonProperty("isAlarmUser")]
        public bool? IsAlarmUser { get; set; }

        [JsonProperty("isAntiPassbackUser")]
        public bool? IsAntiPassbackUser { get; set; }

        [JsonProperty("isLockdownExempt")]
        public bool? IsLockdownExempt { get; set; }

        [JsonProperty("hasImage")]
        public bool? HasImage { get; set; }

        [JsonProperty("customFields")]
        public List<ApiCustomField> CustomFields { get; set; }

        [JsonProperty("doorAccessPermissionSet")]
        public ApiDoorAccessPermissionSet DoorAccessPermissionSet { get; set; }
    }
}
