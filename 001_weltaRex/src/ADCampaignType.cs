namespace weltaRex
{
    /// <summary>
    /// Campaigns are where and how will audiences/advertisers interact with your ad. These campaigns can be a store link,
    /// a web link and a VR web link.
    /// </summary>
    public enum ADCampaignType
    {
        AD_CAMPAIGN_TYPE_UNKNOWN = -1,
        /// <summary>
        /// Campaign type of store campaign.
        /// </summary>
        AD_CAMPAIGN_TYPE_STORE = 0,
        /// <summary>
        /// Campaign type of link campaign.
        /// </summary>
        AD_CAMPAIGN_TYPE_LINK = 1,
        /// <summary>
        /// Campaign type of VR web link campaign.
        /// </summary>
        AD_CAMPAIGN_TYPE_VR = 2
    }
}
