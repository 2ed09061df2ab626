namespace GoogleMobileAds.Api
{
    // <summary>
    // Customizing the gender of the user helps to serve more relevant ads to the
    // user.
    // </summary>
    public enum Gender
    {
        // For developers who want to indicate they would rather not personalize
        // ads based on gender.
        Unknown,
        // Indicates the user is male.
        Male,
        // Indicates the user is female.
        Female
    };
}
