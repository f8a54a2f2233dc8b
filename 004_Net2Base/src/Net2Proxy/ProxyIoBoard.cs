namespace Net2Base.Net2Proxy
{
    /// <summary>
    /// Settings for one relay. None of the setters check ranges, so RelayIndex and
    /// RelayOpenDuration accept any value, including negative ones.
    /// </summary>
    public class IoBoardRelaySetting
    {
        private short _relayIndex;
        /// <summary>
        /// Defaults to IoBoardRelayClosed, the member with value 0.
        /// </summary>
        private IoBoardSettingStates _relaySetting;
        private int _relayOpenDuration;
        /// <summary>
        /// Gets or sets the relay to configure.
        /// </summary>
        /// <value>
        /// The index of the relay.
        /// </value>
        public short RelayIndex
        {
            get
            {
                return _relayIndex;
            }
            set { _relayIndex = value; }
        }

        /// <summary>
        /// Gets or sets the configuration for the relay setting. The available options are specified by <see cref="IoBoardSettingStates"/>
        /// </summary>
        /// <value>
        /// The state of the relay setting.
        /// </value>
        public IoBoardSettingStates RelaySetting
        {
            get { return _relaySetting; }
            set { _relaySetting = value; }
        }

        /// <summary>
        /// Gets or sets the duration the relay remains energised.
        /// </summary>
        /// <value>
        /// The duration of the relay open.
        /// </value>
        public int RelayOpenDuration
        {
            get { return _relayOpenDuration; }
            set { _relayOpenDuration = value; }
        }

        /// <summary>
        /// Contains the state of the relay.
        /// </summary>
        public enum IoBoardSettingStates
        {
            /// <summary>
            /// Relay closed
            /// </summary>
            IoBoardRelayClosed = 0,
            /// <summary>
            /// Relay open
            /// </summary>
            IoBoardRelayOpen = 1
        }
    }

    /// <summary>
    /// State flags are nullable, so a null IsEnergised or IsPressed is neither true nor false. Such
    /// a null becomes DBNull if the list goes through ListToDataSet.
    /// </summary>
    class ProxyAddIOBoardOutputStates
    {
        public int? OutputID { get; set; }
        public string Name { get; set; }
        public int? OutputIndex { get; set; }
        public bool? IsEnergised { get; set; }
    }

    class ProxyAddIOBoardInputStates
    {
        public int? InputID { get; set; }
        public string Name { get; set; }
        public int? InputIndex { get; set; }
        public bool? IsPressed { get; set; }
    }
}
