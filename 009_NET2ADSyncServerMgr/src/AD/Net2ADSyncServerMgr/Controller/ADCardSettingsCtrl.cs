/*
 * Shows card-mapping options on a CardMappingPanel that the controller places on the host form,
 * and moves those options between the panel and a SyncSettings object. Init copies each stored
 * setting into the panel. IsChanged compares the panel values with the stored ones, and
 * WriteSettings copies them back and logs the result. SetAttributeNames fills the panel's
 * attribute lists and is the only place that sets m_initialized; until it runs, IsChanged reports
 * no change and WriteSettings only logs a debug line. ADCardMetaInfo builds a fresh CardMetaInfo
 * snapshot from the current panel state on every read.
 */
using log4net;
using Net2MgrBase.Controller;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ADSync.Config;

namespace Net2ADSyncServerMgr.Controller
{
    public class ADCardSettingsCtrl : I_Controller
    {
        private SyncSettings m_settings;
        private CardMappingPanel m_panel;
        /// <summary>
        /// Set by SetAttributeNames and never cleared here; IsChanged and WriteSettings check it
        /// before doing any work.
        /// </summary>
        private bool m_initialized;

        /// <summary>
        /// Reads the live panel checkbox rather than the stored setting, so it reflects edits that
        /// have not been written yet.
        /// </summary>
        public bool SyncCardtoAD
        {
            get
            {
                return this.m_panel.SyncToAd;
            }
        }

        /// <summary>
        /// Not shown on the panel and not loaded by Init; it is only copied into the CardMetaInfo
        /// built by ADCardMetaInfo, so callers must set it before reading that property.
        /// </summary>
        public int PinLength { get; set; }


        /// <summary>
        /// Each read allocates a new CardMetaInfo, so changing the returned object affects neither
        /// the panel nor the settings.
        /// </summary>
        public CardMetaInfo ADCardMetaInfo
        {
            get
            {
                return GetCardMetaInfo();
            }
        }

        /// <summary>
        /// Reads and writes go straight to the panel; SyncSettings sees the value only when
        /// WriteSettings runs.
        /// </summary>
        public string ADCardAttribute
        {
            get
            {
                return m_panel.SelectedCardAttribute;
            }

            set
            {
                m_panel.SelectedCardAttribute = value;
            }
        }

        public string ADPinAttribute
        {
            get
            {
                return m_panel.SelectedPinAttribute;
            }

            set
            {
                m_panel.SelectedPinAttribute = value;
            }
        }

        public bool MustBeConcealed { get; set; } = false;

        public string ADLicensePlateAttribute
        {
            get
            {
                return m_panel.SelectedLicensePlate;
            }

            set
            {
                m_panel.SelectedLicensePlate = value;
            }
        }

        public ADCardSettingsCtrl(Form baseForm, SyncSettings settings, ToolTip tooltip)
        {
            this.m_settings = settings;
            this.m_panel = new CardMappingPanel(tooltip);
            // From here the form's control collection holds the panel. It sits at a fixed
            // position, is anchored to all four edges so it stretches with the form, and stays
            // hidden until Activate.
            baseForm.Controls.Add(
                m_panel
            );

            this.m_panel.Location = new Point(38, 68);
            this.m_panel.Anchor = ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                         | AnchorStyles.Left )
                        | AnchorStyles.Right );

            this.m_panel.Visible = false;
        }

        public void Init()
        {
            this.m_panel.SyncToAd = this.m_settings.GetSyncCardsToAd();
            // Card type names come from AcuClient.AcuManager, and the stored new-card type is
            // passed along with them.
            this.m_panel.LoadCardTypes(AcuClient.AcuManager.GetCardTypeNames, this.m_settings.GetNewCardType());
            this.m_panel.SelectedCardAttribute = this.m_settings.GetADCardAttribute();
            this.m_panel.SelectedPinAttribute = this.m_settings.GetADPinAttribute();
            this.m_panel.SelectedLicensePlate = this.m_settings.GetADLicensePlateAttribute();
            // The stored caller ID attribute is loaded into the panel's SelectedCardType;
            // IsChanged and WriteSettings use that same panel property for the caller ID setting.
            this.m_panel.SelectedCardType = this.m_settings.GetADCallerIdAttribute();
            this.m_panel.MifareChecked = this.m_settings.GetCardExpectMifare();
            this.m_panel.SwapBytes = this.m_settings.GetCardExpectBytesSwapped();
            this.m_panel.CardsInHex = this.m_settings.GetCardExpectHex();
            this.m_panel.WarnOnMissingCard = this.m_settings.GetMissingCardWarning();
            this.m_panel.LeadingZeros = this.m_settings.GetLeadingZeros();
            this.m_panel.SharedLicensePlate = this.m_settings.GetLicencePlateSharing();
            this.m_panel.IgnoreOtherCardTypes = this.m_settings.GetIgnoreOtherCardTypes();
        }

        public void Activate()
        {
            this.m_panel.Visible = true;
            m_logger.Debug("Activated.");
        }

        public void DeActivate()
        {
            this.m_panel.Visible = false;
        }

        /// <summary>
        /// Nothing on this panel is rejected, so every state counts as valid.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        public bool IsChanged()
        {
            if (!this.m_initialized)
            {
                m_logger.Debug("IsChanged() called while not initialized.");
                return false;
            }

            // An empty panel selection is compared as the literal "** Not Used **". An empty
            // selection against a stored "** Not Used **" therefore counts as unchanged, while
            // against a stored empty string it counts as changed. WriteSettings stores the raw
            // panel value.
            string licensePlateADField = this.m_panel.SelectedCardType == "" ? "** Not Used **" : this.m_panel.SelectedCardType;

            // Every setting that Init loads is compared here. A new panel setting needs a matching
            // line in Init, in this expression and in WriteSettings.
            var result = ( this.m_panel.SelectedNetCardType != this.m_settings.GetNewCardType() 
                            || this.m_panel.SwapBytes != this.m_settings.GetCardExpectBytesSwapped() 
                            || this.m_panel.CardsInHex != this.m_settings.GetCardExpectHex() 
                            || this.m_panel.MifareChecked != this.m_settings.GetCardExpectMifare() 
                            || this.m_panel.WarnOnMissingCard != this.m_settings.GetMissingCardWarning() 
                            || this.m_panel.SyncToAd != this.m_settings.GetSyncCardsToAd() 
                            || this.m_panel.SelectedCardAttribute != this.m_settings.GetADCardAttribute() 
                            || this.m_panel.SelectedPinAttribute != this.m_settings.GetADPinAttribute() 
                            || this.m_panel.SelectedLicensePlate != this.m_settings.GetADLicensePlateAttribute() 
                            || licensePlateADField != this.m_settings.GetADCallerIdAttribute() 
                            || this.m_panel.LeadingZeros != this.m_settings.GetLeadingZeros() 
                            || this.m_panel.IgnoreOtherCardTypes != this.m_settings.GetIgnoreOtherCardTypes() 
                            || this.m_panel.SharedLicensePlate != this.m_settings.GetLicencePlateSharing()
                           );
            m_logger.DebugFormat("IsChanged(): {0}.", result);
            return result;
        }

        public void WriteSettings()
        {
            // Until SetAttributeNames has run, nothing is written and the stored settings stay as
            // they were.
            if (this.m_initialized)
            {
                this.m_settings.SetNewCardType(this.m_panel.SelectedNetCardType);
                this.m_settings.SetCardExpectBytesSwapped(this.m_panel.SwapBytes);
                this.m_settings.SetCardExpectHex(this.m_panel.CardsInHex);
                this.m_settings.SetCardExpectMifare(this.m_panel.MifareChecked);
                this.m_settings.SetMissingCardWarning(this.m_panel.WarnOnMissingCard);
                this.m_settings.SetADCardAttribute(this.m_panel.SelectedCardAttribute);
                this.m_settings.SetADPinAttribute(this.m_panel.SelectedPinAttribute);
                this.m_settings.SetADLicensePlateAttribute(this.m_panel.SelectedLicensePlate);
                this.m_settings.SetSyncCardsToAd(this.m_panel.SyncToAd);
                this.m_settings.SetLeadingZeros(this.m_panel.LeadingZeros);
                this.m_settings.SetIgnoreOtherCardTypes(this.m_panel.IgnoreOtherCardTypes);
                this.m_settings.SetADCallerIdAttribute(this.m_panel.SelectedCardType);
                this.m_settings.SetLicencePlateSharing(this.m_panel.SharedLicensePlate);
                // The logged values are read back from m_settings after the writes, so the log
                // shows what the store now holds.
                m_logger.InfoFormat("Writing card settings: type: '{0}', bytes swapped: '{1}', hex-cards: '{2}', has mifare: '{3}'warn on missing cards: '{4}', AD Card attribute: '{5}', AD PIN attribute: '{6}', AD licence plate attribute: '{7}', AD Caller ID attribute: '{8}', sync cards to AD: '{9}', Add leading zeros: '{10}', Ignore other card types: '{11}', allow licence plate sharing: {12}.",
                    this.m_settings.GetNewCardType(), this.m_settings.GetCardExpectBytesSwapped(), this.m_settings.GetCardExpectHex(), this.m_settings.GetCardExpectMifare(), this.m_settings.GetMissingCardWarning(), this.m_settings.GetADCardAttribute(), 
                    this.m_settings.GetADPinAttribute(), this.m_settings.GetADLicensePlateAttribute(), this.m_settings.GetADCallerIdAttribute(), this.m_settings.GetSyncCardsToAd(), this.m_settings.GetLeadingZeros(), this.m_settings.GetIgnoreOtherCardTypes(), this.m_settings.GetLicencePlateSharing());
            }
            else
            {
                m_logger.Debug("WriteSettings() called while not initialized.");
            }
        }

        /// <summary>
        /// Marks the controller as initialised and then passes both attribute-name lists to the
        /// panel. From this call on, IsChanged and WriteSettings take effect.
        /// </summary>
        public void SetAttributeNames(List<string> lstNet2ToAdAttributeNames, List<string> lstAdToNet2AttributeNames)
        {
            this.m_initialized = true;
            this.m_panel.SetValueLists(lstNet2ToAdAttributeNames, lstAdToNet2AttributeNames);
        }

        /// <summary>
        /// SkipAdSync is the inverse of the SyncToAd checkbox. PinLength comes from the property,
        /// not the panel, and the CardMetaInfo attribute setters turn blank names into the class
        /// default and derive their use flags.
        /// </summary>
        private CardMetaInfo GetCardMetaInfo()
        {
            CardMetaInfo cardMetaInfo = new CardMetaInfo();
            cardMetaInfo.SetHexCards(m_panel.CardsInHex);
            cardMetaInfo.SetBytesSwapped(m_panel.SwapBytes);
            cardMetaInfo.SetHasMifare(m_panel.MifareChecked);
            cardMetaInfo.SetSkipAdSync(!m_panel.SyncToAd);
            cardMetaInfo.SetPinLength(PinLength);
            cardMetaInfo.SetAdCardAttribute(m_panel.SelectedCardAttribute);
            cardMetaInfo.SetAdLicensePlateAttribute(m_panel.SelectedLicensePlate);
            cardMetaInfo.SetAdCallerIdAttribute(m_panel.SelectedCardType);
            cardMetaInfo.SetAdPinAttribute(m_panel.SelectedPinAttribute);
            return cardMetaInfo;
        }

        /// <summary>
        /// Shared by all instances and logs under the name ADCardSettingsCtrl.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger("ADCardSettingsCtrl");
    }
}
