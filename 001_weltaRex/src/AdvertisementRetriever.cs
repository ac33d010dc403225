/*
 * Holds the ads the banner can show and serves them in turn: a list set from fetched data, and two
 * built-in samples chosen by the fake flag.
 */
using weltaRex;
class AdvertisementRetriever
{

    /// <summary>
    /// Created eagerly; the private constructor prevents other instances.
    /// </summary>
    private static AdvertisementRetriever instance = new AdvertisementRetriever();

    private Advertisement[] advertisements;
    private Advertisement[] advertisements_fake;

    



    public static AdvertisementRetriever GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// One index is shared by both lists, so switching between fake and real data continues from
    /// the current position.
    /// </summary>
    private int advertisementIndex = 0;

    private AdvertisementRetriever()
    {
        advertisements_fake = new Advertisement[]
		{
            new Advertisement("Dear User, \nYou've been playing for over 30 mins, would you like to grab a bite?", "http://i.imgur.com/NwXKfX0.png", null, "SAMPLE DINER \n 2016/7/4", "http://i.imgur.com/xHuFWF3.png"),
			new Advertisement("It's about dining time.\nWould you like to take some rest and get a delicious Pizza?\n<color=blue>Sample Eatery online order</color>", "http://i.imgur.com/uJdzWg0.jpg", "http://www.sample-eatery.example/", null, null)

		};
    }

    /// <summary>
    /// Stores the array reference without resetting the index.
    /// </summary>
    public void SetAdvertisement(Advertisement[] ads)
    {
        advertisements = ads;
    }

    public Advertisement GetAdvertisement(bool fake)
    {
        ADLogger.Instance.I("advertise index = " + advertisementIndex);
        Advertisement ad = null;

        if (fake == true)
        {
            if (advertisements_fake != null)
            {
                // Wraps when the index reaches the end.
                if (advertisementIndex >= advertisements_fake.Length)
                {
                    advertisementIndex = 0;
                }
                ad = advertisements_fake[advertisementIndex++];
            }
        }
        else
        {
            // A null or empty list makes the method return null, which the banner logs and
            // handles.
            if (advertisements != null && advertisements.Length > 0)
            {
                // The wrap also covers a list replaced by a shorter one. Example: with 3 ads and
                // an index of 3, the first ad is returned and the index becomes 1.
                if (advertisementIndex >= advertisements.Length)
                {
                    advertisementIndex = 0;
                }
                ad = advertisements[advertisementIndex++];
            }
        }
        return ad;
    }
}
