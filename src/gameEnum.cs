/// <summary>
/// PlayerPrefs key names: TotalCoins holds the saved coin total as an int, and each other key holds
/// the string "true" once that item is bought.
/// </summary>
public class gameEnum
{
    public const string TotalCoins = "TotalCoins";
    public const string NoAds = "NoAds";
    public const string miniPack = "miniPack";
    public const string boosterPack = "boosterPack";
    public const string proPack = "proPack";
    public const string superPack = "superPack";
    public const string megaPack = "megaPack";
    public const string ultraPack = "ultraPack";
    public const string hugePack = "hugePack";
}
