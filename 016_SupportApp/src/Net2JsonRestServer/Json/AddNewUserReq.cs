using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for creating a user. Fields absent from the JSON keep their C# defaults: ints
    /// become 0, bools false, and strings and arrays null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AddNewUserReq
    {
        //********************************************************************
        /// <summary>
        /// INDEX of user's default access level.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int accessLevelId { get; set; }

        //********************************************************************
        /// <summary>
        /// Array of additional access groups to link to user.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int[] accessLevels { get; set; } // up to 63

        //********************************************************************
        /// <summary>
        /// User's department ID.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int departmentId { get; set; }

        //********************************************************************
        /// <summary>
        /// If true, prevents re-entry without door exit
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public bool antiPassbackInd { get; set; }

        //********************************************************************
        /// <summary>
        /// Net2 default value unknown.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public bool alarmUserInd { get; set; }

        //********************************************************************
        /// <summary>
        /// User's first name.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string firstName { get; set; }

        //********************************************************************
        /// <summary>
        /// User's middle name(s).
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string middleName { get; set; }

        //********************************************************************
        /// <summary>
        /// User's surname/last name.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string surname { get; set; }

        //********************************************************************
        /// <summary>
        /// User's telephone number.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string telephoneNo { get; set; }

        //********************************************************************
        /// <summary>
        /// User's internal telephone extension.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string telephoneExtension { get; set; }

        //********************************************************************
        /// <summary>
        /// Optional numeric PIN that can be combined with card validation.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string pinCode { get; set; }

        //********************************************************************
        /// <summary>
        /// First day user may use to gain access using access card.  May be
        /// NULL.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public DateTime? activationDate { get; set; }

        //********************************************************************
        /// <summary>
        /// Card number to attribute to user.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int cardNumber { get; set; }

        //********************************************************************
        /// <summary>
        /// Card type ID to apply to user.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int cardTypeId { get; set; }

        //********************************************************************
        /// <summary>
        /// True if user is currently able to use its access card.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public bool active { get; set; }

        //********************************************************************
        /// <summary>
        /// User's internal fax number.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string faxNo { get; set; }

        //********************************************************************
        /// <summary>
        /// User's access expiration date -- last day they may use their card
        /// to access the system.  May be NULL.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public DateTime? expiryDate { get; set; }

        //********************************************************************
        /// <summary>
        /// Array of custom field names by index 0-9.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string[] customFields { get; set; }

        //********************************************************************
        /// <summary>
        /// Picture ID of user's picture
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string userPicture { get; set; }
    }
}
