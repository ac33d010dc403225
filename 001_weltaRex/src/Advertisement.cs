/// <summary>
/// Read-only holder for one banner's content: the description text, main image URL, link URL, logo
/// text and logo URL. The setters are private, so values are fixed at construction. The shorter
/// constructors set the fields they do not take to null, which the banner loaders read as no image
/// or no logo.
/// </summary>
class Advertisement
{

    public Advertisement(string text)
    {
        this.text = text;
        this.imageUrl = null;
        this.linkUrl = null;
        this.logoText = null;
        this.logoUrl = null;

    }

    public Advertisement(string text, string imageUrl)
    {
        this.text = text;
        this.imageUrl = imageUrl;
        this.linkUrl = null;
        this.logoText = null;
        this.logoUrl = null;

    }

    public Advertisement(string text, string imageUrl, string linkUrl)
    {
        this.text = text;
        this.imageUrl = imageUrl;
        this.linkUrl = linkUrl;
        this.logoText = null;
        this.logoUrl = null;

    }
    /// <summary>
    /// The banner fetch uses this form with the title, image URL, campaign URL, CTA and icon URL in
    /// that order.
    /// </summary>
    public Advertisement(string text, string imageUrl, string linkUrl, string logoText, string logoUrl)
    {
        this.text = text;
        this.imageUrl = imageUrl;
        this.linkUrl = linkUrl;
        this.logoText = logoText;
        this.logoUrl = logoUrl;
    }
    public string text
    {
        get;
        private set;
    }

    public string imageUrl
    {
        get;
        private set;
    }

    public string linkUrl
    {
        get;
        private set;
    }

    public string logoText
    {
        get;
        private set;
    }

    public string logoUrl
    {
        get;
        private set;
    }

}
