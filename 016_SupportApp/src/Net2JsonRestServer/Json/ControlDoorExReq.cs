using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for door control. It accepts both a single address and an addresses array, and
    /// this class does not choose between them. An omitted address reads as 0 and an omitted
    /// addresses as null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ControlDoorExReq
    {
        //********************************************************************
        /// <summary>
        /// Single address of ACU to control.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int address { get; set; }

        //********************************************************************
        /// <summary>
        /// Array of addresses of ACUs to control.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int[] addresses { get; set; }

        //********************************************************************
        /// <summary>
        /// Index of relay to control.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int relais { get; set; }

        //********************************************************************
        /// <summary>
        /// Operation to take.
        /// 1=Open
        /// 9=Auto/Release Door
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int function { get; set; }

        //********************************************************************
        /// <summary>
        /// Override door release time with this value (seconds).  Use zero
        /// (0) to specify that ACU-configured value should be used.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int doorOpenTime { get; set; }

        //********************************************************************
        /// <summary>
        /// Length of time to flash "Door Open" LED in seconds. Use zero (0)
        /// to disable LED flash.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int ledFlash { get; set; }
    }
}
